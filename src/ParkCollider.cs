/*
 * Tracks whether a vehicle sits fully inside a parking spot through four named trigger colliders,
 * switching the spot's material texture to show progress. Trigger enter and exit set or clear one
 * flag per side, and Update reads all four each frame to show the handbrake hint. Once all four
 * are set and AracKontrol.elFreniCekti is true, Update resets the flags and vehicle inputs and
 * starts ParkEtti, which shows an ad, unlocks the next level and swaps the vehicle panel for the
 * end-level panel.
 */
using System.Collections;
using StartApp;
using UnityEngine;

public class ParkCollider : MonoBehaviour
{
    public Material parking;
    public Texture2D parkingIlk;
    public Texture2D parkingDevam;
    public Texture2D parkingCikti;
    public Texture2D parkingTamam;

    private GameObject endLevelPanel;
    private GameObject aracPanel;
    private GameObject elfreniGoster;

    public bool onGiris;
    public bool arkaGiris;
    public bool solGiris;
    public bool sagGiris;

    public static bool parkDurum; //Başarıyla park edildiğinde true olur

    private void Start()
    {
        StartAppWrapper.init();
        StartAppWrapper.loadAd();
        parking.mainTexture = parkingIlk;
        onGiris = false;
        arkaGiris = false;
        solGiris = false;
        sagGiris = false;
        parkDurum = false;

    // These lookups walk a fixed UI hierarchy under "UI Root". Update relies on elfreniGoster
    // found here.
    endLevelPanel = GameObject.Find("UI Root").transform.FindChild("Camera").transform.FindChild("EndLevel").transform.gameObject;
    aracPanel = GameObject.Find("UI Root").transform.FindChild("Camera").transform.FindChild("AracPanel").transform.gameObject;
    elfreniGoster = GameObject.Find("UI Root").transform.FindChild("Camera").transform.FindChild("AracPanel").transform.FindChild("BOTTOM_RIGHT").transform.FindChild("elfreniGoster").transform.gameObject;
    }

    private void Update()
    {

        if (onGiris && arkaGiris && sagGiris && solGiris)
        {
            elfreniGoster.gameObject.SetActive(true);
            // Runs every frame while all four sides are inside, so the finished texture is
            // reapplied repeatedly.
            parking.mainTexture = parkingTamam;

        }
        else
        {
            elfreniGoster.gameObject.SetActive(false);
        }

        // Clearing the flags and elFreniCekti in the same frame keeps the coroutine from starting
        // again on later frames.
        if (onGiris && arkaGiris && sagGiris && solGiris && AracKontrol.elFreniCekti)
        {
            StartCoroutine(ParkEtti());
            onGiris = false;
            arkaGiris = false;
            solGiris = false;
            sagGiris = false;
            AracKontrol.elFreniCekti = false;
            AracKontrol.ileri = 0;
            AracKontrol.sol = 0;
            parkDurum = false;
        }

    }

    private void OnTriggerEnter(Collider col)
    {
        // Any trigger entry changes the texture, even one whose name matches none of the four
        // sides.
        parking.mainTexture = parkingDevam;
        Debug.Log(col.gameObject.name);
        if (col.gameObject.name == "onCollider")
        {
            onGiris = true;
        }
        if (col.gameObject.name == "arkaCollider")
        {
            arkaGiris = true;
        }
        if (col.gameObject.name == "solCollider")
        {
            solGiris = true;
        }
        if (col.gameObject.name == "sagCollider")
        {
            sagGiris = true;
        }
    }
    private void OnTriggerExit(Collider col)
    {
        parking.mainTexture = parkingCikti;
        if (col.gameObject.name == "onCollider")
        {
            onGiris = false;
        }
        if (col.gameObject.name == "arkaCollider")
        {
            arkaGiris = false;
        }
        if (col.gameObject.name == "solCollider")
        {
            solGiris = false;
        }
        if (col.gameObject.name == "sagCollider")
        {
            sagGiris = false;
        }
    }

    IEnumerator ParkEtti()
    {
        yield return new WaitForSeconds(0.5f);
        Reklam();
        Debug.Log("parkEtti");
        parkDurum = true;
        Debug.Log(parkDurum);
        yield return new WaitForSeconds(0.5f);
        AracKontrol.elfreni = 1;
        // Unlocks by key suffix; with Menu.mevcutLevel 3 this stores "true" under "levelKilit4".
        PlayerPrefs.SetString("levelKilit" + (Menu.mevcutLevel + 1), "true");
        elfreniGoster.gameObject.SetActive(false);
        parking.mainTexture = parkingIlk;
        aracPanel.gameObject.SetActive(false);
        endLevelPanel.gameObject.SetActive(true);
    }

    private void Reklam()
    {
        // Shows the loaded ad, then loads the next one for later calls.
        StartAppWrapper.showAd();
        StartAppWrapper.loadAd();
    }

}
