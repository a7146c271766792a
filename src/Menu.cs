/*
 * Runs the game's main menu, level-select, pause and end-of-level screens through button handlers
 * that receive the pressed GameObject and switch on its name. Public static fields hold the state
 * shared with other classes and persist across scene loads. Level unlocks live in PlayerPrefs as
 * the string "true" under "levelKilit" plus the level number, and the lock icon of each unlocked
 * button is hidden from that key. Starting, retrying or advancing a level resets the same vehicle
 * values and HUD sprites. Most handlers call Reklam, which shows a full-screen ad on every fifth
 * call.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
    public static int seciliCar;
    public static int mevcutCar;

    public Material parking;
    public Texture2D parkingIlk;

    public GameObject direksiyon;
    public GameObject stopLambalar; // level başlarken stopları kapatıyorum

    public static int oyunGirenSayac;
    public GameObject car;
    public GameObject mainCamera;
    public GameObject menuCamera;
    public GameObject aracPanel;
    public GameObject menuPanel;
    public GameObject pausePanel;
    public GameObject gameOverMenuPanel;
    public GameObject endLevelMenuPanel;
    public GameObject levelPanel;

    public static bool levelButonBasildi;
    public static bool kameraDegis;
    public static bool pauseEt;
    public static bool direksiyonDuzelt;

    /// <summary>
    /// Page index of the level-select grid, kept between 1 and 2 by the "sag" and "sol" buttons;
    /// page n shows the buttons named 10n-9 through 10n.
    /// </summary>
    public int levelButonlarSeviye; // 2 seviye 10'ar level gösteriliyor

    /// <summary>
    /// Zero means no level object is active yet, which LevelButtons checks before hiding the
    /// previous level.
    /// </summary>
    public static int mevcutLevel; // level butonlara tıklanınca hangi levelin aktif edilmesi gerektiğini buradan alıyor

    public static bool birTarafCarpti;

    /// <summary>
    /// Counts Reklam calls on this instance; reset in Start, so the count restarts after every
    /// scene load.
    /// </summary>
    public int reklamSayac;

    void Awake()
    {

        // Initialises the ad wrapper and loads an ad in Awake, so Start can add the banner and
        // Reklam can show an ad that is already loading.
        StartApp.StartAppWrapper.init();
        StartApp.StartAppWrapper.loadAd();

    }
	// Use this for initialization
	void Start ()
	{
	    StartApp.StartAppWrapper.addBanner(StartApp.StartAppWrapper.BannerType.AUTOMATIC, StartApp.StartAppWrapper.BannerPosition.TOP);
        StartApp.StartAppWrapper.showSplash();
        reklamSayac = 0;

        // The static flags are reset here because static fields survive Application.LoadLevel(0)
        // from the "mainMenu" button, and a stale pauseEt or levelButonBasildi would otherwise
        // carry into the new menu.
        direksiyonDuzelt = false;
		levelButonlarSeviye = 1;
        pauseEt = false;
        kameraDegis = false;
        levelButonBasildi = false;

        // Written on every start so level 1 is always playable, whatever else is stored.
        PlayerPrefs.SetString("levelKilit1", "true"); // ilk level kilitli olmaz hep

	    mevcutLevel = 0;
        // A level that was never unlocked has no "true" value under its key, so its lock icon
        // stays visible.
        for (int i = 2; i <= 40; i++) // kilidi açılmış bölümlerin lockları gizleniyor
        {
            if (PlayerPrefs.GetString("levelKilit" + i) == "true")
            {
                // Each FindChild returns null when a name is missing from the UI hierarchy, and
                // the chain then throws, so these object names must match the scene exactly.
                GameObject.Find("UI Root").transform.FindChild("Camera").transform.FindChild("Levels").transform.FindChild("LEFT_TOP").transform
                    .FindChild("LevelButtons").transform.FindChild(i.ToString()).transform.FindChild("lock").gameObject.SetActive(false);
            }
        }

	}
	
	// Update is called once per frame
	void Update ()
	{
	    
	}

    /// <summary>
    /// The button's name is its level number as text. Example: pressing "7" while levelKilit7 is
    /// "true" hides the Level object for the old mevcutLevel, sets mevcutLevel to 7, swaps to the
    /// main camera and activates Level7. Locked levels are ignored.
    /// </summary>
    void LevelButtons(GameObject g)
    {
        // Runs before the lock check, so presses on locked levels still count toward the next ad.
        Reklam();
        if (PlayerPrefs.GetString("levelKilit" + g.name) == "true")
        {
            if (mevcutLevel > 0)
            {
                GameObject.Find("Levels").transform.FindChild("Level" + (mevcutLevel)).gameObject.SetActive(false);
            }
            levelPanel.gameObject.SetActive(false);
            aracPanel.gameObject.SetActive(true);
            // int.Parse throws if a button name is not numeric.
            mevcutLevel = int.Parse(g.name);
            menuCamera.gameObject.SetActive(false);
            mainCamera.gameObject.SetActive(true);
            GameObject.Find("Levels").transform.FindChild("Level" + (mevcutLevel)).gameObject.SetActive(true);
            levelButonBasildi = true;
            // These lines reset the vehicle for a fresh run: forward gear, centred steering, brake
            // lights off, handbrake released and the parking material back to its first texture.
            AracKontrol.vitesIleri = true;
            CarSteeringWheel.wheelAngleScaledToOne = 0;
            stopLambalar.gameObject.SetActive(false);
            direksiyonDuzelt = true;
            parking.mainTexture = parkingIlk;
            birTarafCarpti = false;
            AracKontrol.elfreni = 0;
            // The HUD sprites are set to match the reset gear and handbrake values above.
            GameObject.Find("UI Root").transform.FindChild("Camera").transform.FindChild("AracPanel").transform.FindChild("TOP_RIGHT").transform
                .FindChild("vitesKutusu").GetComponentInChildren<UISprite>().spriteName = "d";
            GameObject.Find("UI Root").transform.FindChild("Camera").transform.FindChild("AracPanel").transform.FindChild("BOTTOM_RIGHT").transform
                .FindChild("elfreni").GetComponentInChildren<UISprite>().spriteName = "cekmedenonce";
        }
    }

    void EndLevels(GameObject g)
    {
        Reklam();
        switch (g.name)
        {
            case "levelSelect":
                
                // The unlock scan is repeated because levels may have been unlocked since Start
                // ran.
                for (int i = 2; i <= 40; i++)
                {
                    if (PlayerPrefs.GetString("levelKilit" + i) == "true")
                    {
                        GameObject.Find("UI Root").transform.FindChild("Camera").transform.FindChild("Levels").transform.FindChild("LEFT_TOP").transform
                            .FindChild("LevelButtons").transform.FindChild(i.ToString()).transform.FindChild("lock").gameObject.SetActive(false);
                    }
                }

                endLevelMenuPanel.gameObject.SetActive(false);
                gameOverMenuPanel.gameObject.SetActive(false);
                levelPanel.gameObject.SetActive(true);
                
                GameObject.Find("UI Root").transform.FindChild("Camera").transform.FindChild("AracPanel").transform.FindChild("BOTTOM_RIGHT").transform
                    .FindChild("elfreni").GetComponentInChildren<UISprite>().spriteName = "cekmedenonce";
                break;
            case "facebook":
                Application.OpenURL("fb://page/100000000000001");
                break;
            case "rate":
                Application.OpenURL("market://details?id=com.CalleBex.TruckDriverChemicalWaste");
                break;
            case "download":
                Application.OpenURL(CrossAd.feedText);
                break;
            // Keeps mevcutLevel and its Level object active and only resets the vehicle and HUD to
            // replay the same level.
            case "retry":
                gameOverMenuPanel.gameObject.SetActive(false);
                endLevelMenuPanel.gameObject.SetActive(false);
                aracPanel.gameObject.SetActive(true);
                levelButonBasildi = true;
                AracKontrol.vitesIleri = true;
                CarSteeringWheel.wheelAngleScaledToOne = 0;
                direksiyonDuzelt = true;
                stopLambalar.gameObject.SetActive(false);
                parking.mainTexture = parkingIlk;
                AracKontrol.elfreni = 0;
                GameObject.Find("UI Root").transform.FindChild("Camera").transform.FindChild("AracPanel").transform.FindChild("TOP_RIGHT").transform
                    .FindChild("vitesKutusu").GetComponentInChildren<UISprite>().spriteName = "d";
                GameObject.Find("UI Root").transform.FindChild("Camera").transform.FindChild("AracPanel").transform.FindChild("BOTTOM_RIGHT").transform
                    .FindChild("elfreni").GetComponentInChildren<UISprite>().spriteName = "cekmedenonce";
                break;
            // Example: with mevcutLevel 12 this hides Level12, sets 13 and activates Level13, then
            // resets the vehicle as in LevelButtons.
            case "nextLevel":
                // Level40 is the last level, so after it there is no next level to open.
                if (mevcutLevel == 40)
                {
                    break;
                }
                GameObject.Find("Levels").transform.FindChild("Level" + (mevcutLevel)).gameObject.SetActive(false);
                mevcutLevel++;
                if (mevcutLevel <= 40)
                {
                    GameObject.Find("Levels").transform.FindChild("Level" + (mevcutLevel)).gameObject.SetActive(true);
                    levelButonBasildi = true;
                }
                Debug.Log(mevcutLevel);
                gameOverMenuPanel.gameObject.SetActive(false);
                endLevelMenuPanel.gameObject.SetActive(false);
                aracPanel.gameObject.SetActive(true);
                AracKontrol.vitesIleri = true;
                CarSteeringWheel.wheelAngleScaledToOne = 0;
                stopLambalar.gameObject.SetActive(false);
                direksiyonDuzelt = true;
                parking.mainTexture = parkingIlk;
                AracKontrol.elfreni = 0;
                GameObject.Find("UI Root").transform.FindChild("Camera").transform.FindChild("AracPanel").transform.FindChild("TOP_RIGHT").transform
                    .FindChild("vitesKutusu").GetComponentInChildren<UISprite>().spriteName = "d";
                GameObject.Find("UI Root").transform.FindChild("Camera").transform.FindChild("AracPanel").transform.FindChild("BOTTOM_RIGHT").transform
                    .FindChild("elfreni").GetComponentInChildren<UISprite>().spriteName = "cekmedenonce";
                break;
        }
    }

    /// <summary>
    /// Besides the main menu, this also handles the in-game pause, continue, camera and page-arrow
    /// buttons.
    /// </summary>
    void MainMenu(GameObject g) // meunde olan butonlar basıldığında çalışır
    {
        switch (g.name)
        {
            case "play":
                menuPanel.gameObject.SetActive(false);
                levelPanel.gameObject.SetActive(true);
                // These flags are only written as PlayerPrefs strings here.
                PlayerPrefs.SetString("AdmobTamEkran","true");
                break;
            case "rate":
                Application.OpenURL("market://details?id=com.CalleBex.TruckDriverChemicalWaste");
                break;
            case "reset":
                PlayerPrefs.SetString("ResetCar","true");
                break;
            case "freeGames":
                Application.OpenURL("market://search?q=pub:CalleBex");
                break;
            case "crossAd":
                Application.OpenURL(CrossAd.feedText);
                break;
            // Only sets the pauseEt flag and swaps panels; this class does not stop the game
            // itself.
            case "pause":
                Reklam();
                pauseEt = true;
                aracPanel.gameObject.SetActive(false);
                pausePanel.gameObject.SetActive(true);
                break;
            case "camera":
                Reklam();
                kameraDegis = true;
                break;
            case "continue":
                Reklam();
                pauseEt = false;
                pausePanel.gameObject.SetActive(false);
                aracPanel.gameObject.SetActive(true);
                break;
            case "mainMenu":
                Reklam();
                pauseEt = false;
                // Reloads scene 0; Start then clears the static flags that survive the load.
                Application.LoadLevel(0);
                break;

            case "sag":
                Reklam();
                // Example: from page 1 this moves to page 2 and shows buttons 11 to 20; pressing
                // again stays on page 2.
                if (levelButonlarSeviye < 2)
                {
                    levelButonlarSeviye++;
                }
                levelButonlarıGosterGizle(levelButonlarSeviye);
                Debug.Log(levelButonlarSeviye);
                break;

            case "sol":
                Reklam();
                if (levelButonlarSeviye > 1)
                {
                    levelButonlarSeviye--;
                }
                levelButonlarıGosterGizle(levelButonlarSeviye);
                Debug.Log(levelButonlarSeviye);
                break;

        }
    }

    /// <summary>
    /// Every one of the 40 buttons is hidden first, so buttons from the previous page never stay
    /// visible.
    /// </summary>
    void levelButonlarıGosterGizle(int levelButonlarSayac)
    {
        for (int i = 1; i <= 40; i++)
        {
            GameObject.Find("UI Root").transform.FindChild("Camera").transform.FindChild("Levels").transform.FindChild("LEFT_TOP").transform
                .FindChild("LevelButtons").transform.FindChild(i.ToString()).gameObject.SetActive(false);
        }
        // Counts down through the ten names of the page. Example: page 2 runs i from 20 down to
        // 11.
        for (int i = levelButonlarSayac*10; i > levelButonlarSayac*10 - 10; i--)
        {
            GameObject.Find("UI Root").transform.FindChild("Camera").transform.FindChild("Levels").transform.FindChild("LEFT_TOP").transform
                .FindChild("LevelButtons").transform.FindChild(i.ToString()).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows an ad on calls 5, 10, 15 and so on, then starts loading the next one so it is ready
    /// five calls later.
    /// </summary>
    void Reklam()
    {
        reklamSayac++;
        if (reklamSayac % 5 == 0)
        {
            StartApp.StartAppWrapper.showAd();
            StartApp.StartAppWrapper.loadAd();
        }
    }
}
