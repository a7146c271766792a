using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class CrossAd : MonoBehaviour
{
    /// <summary>
    /// Stays empty until the download completes.
    /// </summary>
    public static string feedText = string.Empty;
	// Use this for initialization
	void Start () {
        StartCoroutine(getFeed("http://feeds.example/promo/CrossAd.txt"));
	}

    public IEnumerator getFeed(string URL)
    {
        WWW stringWWW = new WWW(URL);
        yield return stringWWW;
        // On failure feedText keeps its value and the error is only logged, so the buttons that
        // open feedText never open the error as a link.
        if (stringWWW.error == null)
        {
            feedText = stringWWW.data;
        }
        else
        {
            Debug.Log(stringWWW.error);
        }
        stringWWW.Dispose();
        Debug.Log(feedText);
    }
}
