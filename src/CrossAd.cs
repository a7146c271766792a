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
        // On failure the error message is stored instead, so feedText holds either the feed or the
        // error.
        if (stringWWW.error == null)
        {
            feedText = stringWWW.data;
        }
        else
        {
            feedText = stringWWW.error;
        }
        stringWWW.Dispose();
        Debug.Log(feedText);
    }
}
