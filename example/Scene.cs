// Builds the scene that the scripts in src/ look up by name and wires their inspector fields to
// those same objects, as the scene file does in the engine. Engine.Load runs it at the start and
// again on every Application.LoadLevel(0).
using UnityEngine;

public static class Scene
{
    /// <summary>
    /// Every Build reassigns these, and Engine.Load clears the old roots first, so after a reload
    /// they point at the new scene's objects.
    /// </summary>
    public static Menu menu;
    public static GameObject levels;
    public static GameObject levelButtons;
    public static GameObject wheel;
    public static UISprite vites;
    public static UISprite elfreni;
    public static GameObject elfreniGoster;
    public static Camera viewport;

    public static void Build()
    {
        // UI Root is the first root Build makes, so Game's button lookup checks its Menu and
        // AracKontrol before any other object.
        var uiRoot = new GameObject("UI Root");
        menu = uiRoot.AddComponent<Menu>();
        var aracKontrol = uiRoot.AddComponent<AracKontrol>();
        // Every panel hangs under this camera object, and its Camera also serves as the wheel's
        // camera and the viewport's source.
        var uiCamera = Make("Camera", uiRoot).AddComponent<Camera>();
        var camera = uiCamera.gameObject;

        // Only the main menu starts active; each panel gets one active child per button name, so a
        // button becomes findable once its panel is shown.
        menu.gameOverMenuPanel = Panel("GameOver", camera, false, "levelSelect", "retry", "facebook", "rate", "download");
        menu.endLevelMenuPanel = Panel("EndLevel", camera, false, "levelSelect", "retry", "nextLevel", "facebook", "rate", "download");
        menu.aracPanel = Panel("AracPanel", camera, false, "pause", "camera", "gaz", "fren", "sol", "sag", "reset");
        vites = Make("sprite", Make("vitesKutusu", Make("TOP_RIGHT", menu.aracPanel))).AddComponent<UISprite>();
        vites.spriteName = "d";
        var bottomRight = Make("BOTTOM_RIGHT", menu.aracPanel);
        elfreni = Make("sprite", Make("elfreni", bottomRight)).AddComponent<UISprite>();
        elfreni.spriteName = "cekmedenonce";
        elfreniGoster = Make("elfreniGoster", bottomRight);
        elfreniGoster.SetActive(false);
        wheel = Make("direksiyon", menu.aracPanel);
        // The camera returns a world point unchanged and a widget's centre is its position, so the
        // wheel sits at (200, 150) on screen, 100 pixels below "touch 200 250".
        wheel.transform.position = new Vector3(200, 150, 0);
        wheel.AddComponent<UIWidget>();
        wheel.AddComponent<CarSteeringWheel>().camera = uiCamera;
        menu.direksiyon = wheel;

        menu.levelPanel = Panel("Levels", camera, false, "sol", "sag");
        levelButtons = Make("LevelButtons", Make("LEFT_TOP", menu.levelPanel));
        // Forty buttons named "1" to "40", with the first ten active as the first page and each
        // holding an active "lock" child.
        for (int i = 1; i <= 40; i++)
        {
            Make("lock", Make(i.ToString(), levelButtons, i <= 10));
        }
        menu.menuPanel = Panel("MainMenu", camera, true, "play", "rate", "reset", "freeGames", "crossAd");
        menu.pausePanel = Panel("Pause", camera, false, "continue", "mainMenu");

        // One Material serves the menu and all forty ParkColliders, so whichever level changes its
        // texture changes what Show prints; the textures differ only by name.
        menu.parking = new Material();
        menu.parkingIlk = new Texture2D { name = "parkingIlk" };
        levels = new GameObject("Levels");
        for (int i = 1; i <= 40; i++)
        {
            // Each level starts hidden and holds its ParkCollider and GameOverCollider on
            // children, which Game.Level reaches through GetComponentInChildren.
            var level = Make("Level" + i, levels, false);
            var park = Make("park", level).AddComponent<ParkCollider>();
            park.parking = menu.parking;
            park.parkingIlk = menu.parkingIlk;
            park.parkingDevam = new Texture2D { name = "parkingDevam" };
            park.parkingCikti = new Texture2D { name = "parkingCikti" };
            park.parkingTamam = new Texture2D { name = "parkingTamam" };
            Make("engel", level).AddComponent<GameOverCollider>();
        }

        menu.car = new GameObject("Car");
        foreach (var side in new[] { "onCollider", "arkaCollider", "solCollider", "sagCollider" })
        {
            Make(side, menu.car).AddComponent<Collider>();
        }
        menu.stopLambalar = aracKontrol.stopLambalari = Make("stopLambalar", menu.car, false);
        menu.mainCamera = aracKontrol.MainCamera = new GameObject("Main Camera");
        menu.mainCamera.AddComponent<Camera>();
        menu.mainCamera.SetActive(false);
        menu.menuCamera = new GameObject("Menu Camera");
        menu.menuCamera.AddComponent<Camera>();

        // A map in the driving panel: shown only while its markers are.
        var map = new GameObject("Viewport Camera");
        viewport = map.AddComponent<Camera>();
        var uiViewport = map.AddComponent<UIViewport>();
        uiViewport.sourceCamera = uiCamera;
        // On a 1000 by 500 screen, these markers bound a 200 by 300 pixel box starting at (100,
        // 200), which the tests expect as rect (0.1, 0.4, 0.2, 0.6).
        uiViewport.topLeft = Make("topLeft", menu.aracPanel).transform;
        uiViewport.topLeft.position = new Vector3(100, 500, 0);
        uiViewport.bottomRight = Make("bottomRight", menu.aracPanel).transform;
        uiViewport.bottomRight.position = new Vector3(300, 200, 0);

        // The back test expects onBackPressed to receive this object's name.
        var ads = new GameObject("StartApp");
        ads.AddComponent<CrossAd>();
        ads.AddComponent<StartAppBackPlugin>();
    }

    /// <summary>
    /// A new GameObject registers as a root; setting its parent moves it into the parent's children
    /// in creation order, which is the order Objects and Find search. activeInHierarchy also needs
    /// every ancestor active.
    /// </summary>
    static GameObject Make(string name, GameObject parent, bool active = true)
    {
        var o = new GameObject(name);
        o.transform.parent = parent.transform;
        o.SetActive(active);
        return o;
    }

    static GameObject Panel(string name, GameObject parent, bool active, params string[] buttons)
    {
        var panel = Make(name, parent, active);
        foreach (var button in buttons)
        {
            Make(button, panel);
        }
        return panel;
    }
}
