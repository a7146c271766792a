/*
 * Turns press and release events from on-screen controls into shared static driving inputs that
 * other code reads. AracTrue handles a press and AracFalse a release, and each picks its action
 * from the name of the pressed object. The gas and brake set ileri, the left and right controls
 * set sol, and the gear toggle, handbrake and reset control change flags, sprites or the scene.
 */
using UnityEngine;
public class AracKontrol : MonoBehaviour
{
    public GameObject MainCamera;
    /// <summary>
    /// The forward input is 1 for gas in drive, and -1 for gas in reverse or for the brake.
    /// Releasing either gas or brake sets it to 0, even if the other is still held.
    /// </summary>
    public static float ileri = 0;
    public static float elfreni;
    public static float sol;
    public static bool vitesIleri;
    public static bool elFreniCekti;
    public static bool geri;
    public GameObject stickerChangeButton;
    public GameObject stopLambalari;
    void Start()
    {
        // Static fields keep their values across scene loads, so the reset control's reload would
        // otherwise carry the old gear and handbrake state.
        elFreniCekti = false;
        vitesIleri = true;
    }

    void Update()
    {

    }
    void AracTrue(GameObject g)
    {
        switch (g.name)
        {
            case "vitesKutusu":
                // The gear toggle only flips the flag and the sprite, so ileri keeps its old sign
                // until gas is pressed again.
                vitesIleri = !vitesIleri;
                if (vitesIleri)
                {
                    g.GetComponentInChildren<UISprite>().spriteName = "d";
                }
                else
                {
                    g.GetComponentInChildren<UISprite>().spriteName = "r";
                }
                break;
            case "gaz":
                if (vitesIleri)
                {
                    ileri = 1;
                }
                else
                {
                    ileri = -1;
                    // The value -1 also comes from the brake, so geri is what marks the car as
                    // reversing under throttle.
                    geri = true;
                }
                break;
            case "fren":
                ileri = -1;
                stopLambalari.gameObject.SetActive(true);
                break;
            case "elfreni":
                elfreni = 1;
                elFreniCekti = true;
                g.GetComponentInChildren<UISprite>().spriteName = "cektiktensonra";
                break;
            case "reset":
                Application.LoadLevel(0);
                break;
            case "sol":
                // Left gives -1 and right gives 1, and releasing either one returns the input to
                // 0.
                sol = -1;
                break;
            case "sag":
                sol = 1;
                break;
        }
    }
    void AracFalse(GameObject g)
    {
        switch (g.name)
        {
            case "gaz":
                ileri = 0;
                geri = false;
                break;

            case "fren":
                ileri = 0;
                stopLambalari.gameObject.SetActive(false);
                break;
            case "elfreni":
                elfreni = 0;
                elFreniCekti = false;
                g.GetComponentInChildren<UISprite>().spriteName = "cekmedenonce";
                break;

            case "sol":
                sol = 0;
                break;
            case "sag":
                sol = 0;
                break;
        }
    }
}
