/*
 * Drives the game through Game.Command in the same way as the example's input lines, then asserts
 * on the Scene objects, the scripts' statics, PlayerPrefs and the lines printed to the console.
 * xUnit builds a new JobTests for every test. The constructor clears the stored preferences and
 * the feed text, captures the console and rebuilds the scene, so each test begins on the main
 * menu. The helpers chain commands: Open enters a level from there and Park carries out a full
 * park. Parallel runs are turned off because all of this state is static.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs as a player does them: the example's scene, its commands and frames, and what the
/// screen then shows. The game keeps its state in statics, so each test starts the game afresh.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Collects everything printed through Console, including the StartApp calls, OpenURL and
    /// Debug.Log lines; Said counts whole lines in it.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        // Preferences are cleared and the console redirected before Start, so Start sees an empty
        // store and its first printed lines are captured.
        PlayerPrefs.DeleteAll();
        CrossAd.feedText = string.Empty;
        Console.SetOut(output);
        Game.Start();
    }

    static void Do(params string[] commands)
    {
        foreach (var command in commands)
        {
            Game.Command(command);
        }
    }

    /// <summary>
    /// Only active buttons can be found, so levels above 10 need the second page first; since
    /// paging is expected to stop at 11 to 20, Open reaches only levels 1 to 20, and only unlocked
    /// ones open.
    /// </summary>
    static void Open(int level)
    {
        Do("MainMenu play");
        if (level > 10)
        {
            Do("MainMenu sag");
        }
        Do("LevelButtons " + level);
    }

    static void Park()
    {
        // The parking test needs 0.6 s after the handbrake for parkDurum and a further 0.5 s for
        // the end menu, so 1.1 s covers both.
        Do("enter onCollider", "enter arkaCollider", "enter solCollider", "enter sagCollider", "AracTrue elfreni", "wait 1.1");
    }

    static void WaitFor(Func<bool> done)
    {
        // The deadline is on the wall clock because the feed is a real download; each round adds
        // three frames of game time. On timeout it simply returns and leaves the outcome to the
        // assertion that follows.
        var deadline = DateTime.Now.AddSeconds(10);
        while (!done() && DateTime.Now < deadline)
        {
            Do("wait 0.05");
        }
    }

    int Said(string line)
    {
        return output.ToString().Split('\n').Count(l => l == line);
    }

    static GameObject Button(int i)
    {
        // FindChild also finds inactive children, so this reaches buttons on the hidden page,
        // which Game's Find would not.
        return Scene.levelButtons.transform.FindChild(i.ToString()).gameObject;
    }

    static IEnumerable<int> Visible()
    {
        return Enumerable.Range(1, 40).Where(i => Button(i).activeSelf);
    }

    static bool LevelOpen(int i)
    {
        return Scene.levels.transform.FindChild("Level" + i).gameObject.activeSelf;
    }

    static string Texture()
    {
        return Scene.menu.parking.mainTexture.name;
    }

    [Fact]
    public void StartSetsUpAdsAndHidesTheLocksOfUnlockedLevels()
    {
        // The constructor has already started the game once; this second Start builds a scene that
        // sees level 7 unlocked, while the first four printed lines still come from the
        // constructor's start.
        PlayerPrefs.SetString("levelKilit7", "true");
        Game.Start();
        Assert.Equal(new[] { "StartApp: init", "StartApp: loadAd", "StartApp: addBanner AUTOMATIC TOP", "StartApp: showSplash" },
            output.ToString().Split('\n').Take(4));
        Assert.Equal("true", PlayerPrefs.GetString("levelKilit1"));
        Assert.False(Button(7).transform.FindChild("lock").gameObject.activeSelf);
        Assert.True(Button(8).transform.FindChild("lock").gameObject.activeSelf);
    }

    [Fact]
    public void MainMenuOpensTheLevelsAndItsLinks()
    {
        // "rate" and "freeGames" are each expected to open one link, "reset" to store ResetCar,
        // and "play" to swap the main menu for the level panel.
        Do("MainMenu rate", "MainMenu freeGames", "MainMenu reset", "MainMenu play");
        Assert.Equal(1, Said("OpenURL market://details?id=com.CalleBex.TruckDriverChemicalWaste"));
        Assert.Equal(1, Said("OpenURL market://search?q=pub:CalleBex"));
        Assert.Equal("true", PlayerPrefs.GetString("ResetCar"));
        Assert.False(Scene.menu.menuPanel.activeSelf);
        Assert.True(Scene.menu.levelPanel.activeSelf);
        Assert.Equal("true", PlayerPrefs.GetString("AdmobTamEkran"));
    }

    [Fact]
    public void PauseContinueCameraAndBackToTheMainMenu()
    {
        Open(1);
        Do("MainMenu pause");
        Assert.False(Scene.menu.aracPanel.activeSelf);
        Assert.True(Scene.menu.pausePanel.activeSelf);
        Do("MainMenu continue", "MainMenu camera");
        Assert.True(Scene.menu.aracPanel.activeSelf);
        Assert.False(Scene.menu.pausePanel.activeSelf);
        Assert.True(Menu.kameraDegis);
        var before = Scene.menu;
        // "mainMenu" requests a reload, which takes place at the end of its frame; "wait 0.02"
        // then runs one frame in the new scene so its scripts run Awake and Start before the
        // statics are checked.
        Do("MainMenu pause", "MainMenu mainMenu", "wait 0.02");
        Assert.NotSame(before, Scene.menu);
        Assert.True(Scene.menu.menuPanel.activeSelf);
        Assert.False(Menu.kameraDegis);
        Assert.Equal(0, Menu.mevcutLevel);
    }

    [Fact]
    public void LevelPagesStayBetweenOneAndTwo()
    {
        Do("MainMenu play", "MainMenu sag", "MainMenu sag");
        Assert.Equal(Enumerable.Range(11, 10), Visible());
        Do("MainMenu sol", "MainMenu sol");
        Assert.Equal(Enumerable.Range(1, 10), Visible());
    }

    [Fact]
    public void UnlockedLevelOpensWithTheCarResetAndALockedOneDoesNothing()
    {
        Do("MainMenu play", "LevelButtons 2");
        Assert.True(Scene.menu.levelPanel.activeSelf);
        Assert.Equal(0, Menu.mevcutLevel);
        PlayerPrefs.SetString("levelKilit2", "true");
        // Level 1 is left with the gear, handbrake, brake, wheel, one parked side and a crash all
        // changed; opening level 2 afterwards must put each of them back to its starting state.
        Do("LevelButtons 1", "AracTrue vitesKutusu", "AracTrue elfreni", "AracTrue fren", "touch 200 250", "drag 300 150",
            "enter onCollider", "hit Car", "EndLevels levelSelect", "LevelButtons 2", "wait 1");
        Assert.False(LevelOpen(1));
        Assert.True(LevelOpen(2));
        Assert.False(Scene.menu.levelPanel.activeSelf);
        Assert.True(Scene.menu.aracPanel.activeSelf);
        Assert.True(Scene.menu.mainCamera.activeSelf);
        Assert.False(Scene.menu.menuCamera.activeSelf);
        Assert.Equal("d", Scene.vites.spriteName);
        Assert.Equal("cekmedenonce", Scene.elfreni.spriteName);
        Assert.False(Scene.menu.stopLambalar.activeSelf);
        Assert.Equal("parkingIlk", Texture());
        Assert.Equal(0, Scene.wheel.transform.rotation.eulerAngles.z);
        Assert.Equal(0, AracKontrol.elfreni);
    }

    [Fact]
    public void EndAndGameOverMenus()
    {
        Open(1);
        Park();
        Do("EndLevels facebook", "EndLevels rate", "EndLevels download");
        Assert.Equal(1, Said("OpenURL fb://page/100000000000001"));
        Assert.Equal(1, Said("OpenURL market://details?id=com.CalleBex.TruckDriverChemicalWaste"));
        Assert.Equal(1, Said("OpenURL " + CrossAd.feedText));
        Do("EndLevels nextLevel");
        Assert.False(LevelOpen(1));
        Assert.True(LevelOpen(2));
        Assert.False(Scene.menu.endLevelMenuPanel.activeSelf);
        Assert.True(Scene.menu.aracPanel.activeSelf);
        // After a crash, "retry" restores the driving panel; after another crash, "levelSelect"
        // shows the levels, where level 2 no longer has its lock because parking level 1 unlocked
        // it.
        Do("hit Car", "EndLevels retry");
        Assert.False(Scene.menu.gameOverMenuPanel.activeSelf);
        Assert.True(Scene.menu.aracPanel.activeSelf);
        Do("hit Car", "EndLevels levelSelect");
        Assert.False(Scene.menu.gameOverMenuPanel.activeSelf);
        Assert.True(Scene.menu.levelPanel.activeSelf);
        Assert.False(Button(2).transform.FindChild("lock").gameObject.activeSelf);
    }

    [Fact]
    public void NextLevelOpensEachLevelUpToTheLast()
    {
        PlayerPrefs.SetString("levelKilit14", "true");
        Open(14);
        // Each pass parks the current level and moves on, 26 passes from 15 to 40; on level 40,
        // "nextLevel" is expected to stay on that level with the end menu still shown.
        for (int level = 15; level <= 40; level++)
        {
            Park();
            Do("EndLevels nextLevel");
            Assert.True(LevelOpen(level));
        }
        Park();
        Do("EndLevels nextLevel");
        Assert.Equal(40, Menu.mevcutLevel);
        Assert.True(LevelOpen(40));
        Assert.True(Scene.menu.endLevelMenuPanel.activeSelf);
    }

    [Fact]
    public void EveryFifthCountedPressAndEveryParkShowAnAd()
    {
        // These seven presses show no ad, the level button shows the first ad and parking the
        // second; the last check counts how often showAd is directly followed by loadAd.
        Do("MainMenu rate", "MainMenu reset", "MainMenu play", "MainMenu sag", "MainMenu sol", "MainMenu sag", "MainMenu sol");
        Assert.Equal(0, Said("StartApp: showAd"));
        Do("LevelButtons 1");
        Assert.Equal(1, Said("StartApp: showAd"));
        Park();
        Assert.Equal(2, Said("StartApp: showAd"));
        Assert.Equal(2, output.ToString().Split("StartApp: showAd\nStartApp: loadAd\n").Length - 1);
    }

    [Fact]
    public void CarButtonsSetTheControlsAndReleasingZeroesThem()
    {
        Open(1);
        Do("AracTrue gaz");
        Assert.Equal(1, AracKontrol.ileri);
        // With the gear box pressed into reverse ("r"), gas drives backwards; pressing it again
        // returns to "d" and clears the direction.
        Do("AracFalse gaz", "AracTrue vitesKutusu", "AracTrue gaz");
        Assert.Equal("r", Scene.vites.spriteName);
        Assert.Equal(-1, AracKontrol.ileri);
        Assert.True(AracKontrol.geri);
        Do("AracFalse gaz", "AracTrue vitesKutusu");
        Assert.Equal("d", Scene.vites.spriteName);
        Assert.Equal(0, AracKontrol.ileri);
        Assert.False(AracKontrol.geri);
        Do("AracTrue fren");
        Assert.Equal(-1, AracKontrol.ileri);
        Assert.True(Scene.menu.stopLambalar.activeSelf);
        Do("AracFalse fren");
        Assert.Equal(0, AracKontrol.ileri);
        Assert.False(Scene.menu.stopLambalar.activeSelf);
        Do("AracTrue elfreni");
        Assert.Equal(1, AracKontrol.elfreni);
        Assert.Equal("cektiktensonra", Scene.elfreni.spriteName);
        Do("AracFalse elfreni");
        Assert.Equal(0, AracKontrol.elfreni);
        Assert.Equal("cekmedenonce", Scene.elfreni.spriteName);
        Do("AracTrue sol");
        Assert.Equal(-1, AracKontrol.sol);
        Do("AracTrue sag");
        Assert.Equal(1, AracKontrol.sol);
        Do("AracFalse sag");
        Assert.Equal(0, AracKontrol.sol);
        var before = Scene.menu;
        Do("AracTrue reset");
        Assert.NotSame(before, Scene.menu);
    }

    [Fact]
    public void WheelTurnsWithTheTouchAndSpringsBack()
    {
        Open(1);
        // The touch is 100 pixels above the wheel's centre at (200, 150) and the drag ends 100
        // pixels to its right, a quarter turn, so z is expected at -90.
        Do("touch 200 250", "drag 300 150");
        Assert.Equal(-90, Scene.wheel.transform.rotation.eulerAngles.z, 3);
        Assert.Equal(0.18, CarSteeringWheel.wheelAngleScaledToOne, 3);
        // One frame after lifting, the value drops from 0.18 to 0.14, and within a second it is
        // back at 0.
        Do("lift", "wait 0.02");
        Assert.Equal(0.14, CarSteeringWheel.wheelAngleScaledToOne, 3);
        Do("wait 1");
        Assert.Equal(0, CarSteeringWheel.wheelAngleScaledToOne);
        Assert.Equal(0, Scene.wheel.transform.rotation.eulerAngles.z);
    }

    [Fact]
    public void WheelClampsIgnoresTouchesNearItsCentreAndResets()
    {
        Open(1);
        Scene.wheel.GetComponent<CarSteeringWheel>().wheelAngleMax = 60;
        Do("touch 200 250", "drag 300 150");
        Assert.Equal(1, CarSteeringWheel.wheelAngleScaledToOne);
        // (203, 157) lies about 7.6 pixels from the centre (the square root of 9 + 49), and the
        // value must not change there.
        Do("drag 203 157");
        Assert.Equal(1, CarSteeringWheel.wheelAngleScaledToOne);
        // The default command calls "reset" on the first active object with a method of that name,
        // passing the wheel as the button.
        Do("reset direksiyon");
        Assert.Equal(0, CarSteeringWheel.wheelAngleScaledToOne);
        Assert.Equal(0, Scene.wheel.transform.rotation.eulerAngles.z);
        Do("touch 200 250", "drag 100 150");
        Assert.Equal(-1, CarSteeringWheel.wheelAngleScaledToOne);
    }

    [Fact]
    public void ParkingOnAllFourSidesWithTheHandbrakeEndsTheLevel()
    {
        Open(1);
        Do("enter onCollider");
        Assert.Equal("parkingDevam", Texture());
        Do("exit onCollider");
        Assert.Equal("parkingCikti", Texture());
        Do("enter onCollider", "enter arkaCollider", "enter solCollider", "enter sagCollider");
        Assert.True(Scene.elfreniGoster.activeSelf);
        Assert.Equal("parkingTamam", Texture());
        Do("AracTrue elfreni", "wait 0.6");
        Assert.True(ParkCollider.parkDurum);
        Assert.True(Scene.menu.aracPanel.activeSelf);
        Do("wait 0.5");
        Assert.Equal("true", PlayerPrefs.GetString("levelKilit2"));
        Assert.False(Scene.menu.aracPanel.activeSelf);
        Assert.True(Scene.menu.endLevelMenuPanel.activeSelf);
        Assert.False(Scene.elfreniGoster.activeSelf);
        Assert.Equal("parkingIlk", Texture());
    }

    [Fact]
    public void ParkingNeedsAllFourSidesAndTheHandbrake()
    {
        Open(1);
        // Order matters: the handbrake with three sides shows nothing, four sides without it show
        // only the hint, leaving a side hides the hint again, and coming back with the handbrake
        // still pulled ends the level.
        Do("AracTrue elfreni", "enter onCollider", "enter arkaCollider", "enter solCollider", "wait 1.1");
        Assert.False(Scene.elfreniGoster.activeSelf);
        Do("AracFalse elfreni", "enter sagCollider", "wait 1.1");
        Assert.True(Scene.elfreniGoster.activeSelf);
        Assert.False(Scene.menu.endLevelMenuPanel.activeSelf);
        Do("exit solCollider", "AracTrue elfreni", "wait 1.1");
        Assert.False(Scene.elfreniGoster.activeSelf);
        Assert.False(Scene.menu.endLevelMenuPanel.activeSelf);
        Do("enter solCollider", "wait 1.1");
        Assert.True(Scene.menu.endLevelMenuPanel.activeSelf);
    }

    [Fact]
    public void HitShowsGameOverAndStopsTheCar()
    {
        Open(1);
        // A hit from a single side collider is expected to stop the car with the handbrake on and
        // leave birTarafCarpti false; a hit from the whole Car sets it.
        Do("AracTrue gaz", "AracTrue sol", "hit onCollider");
        Assert.True(Scene.menu.gameOverMenuPanel.activeSelf);
        Assert.False(Scene.menu.aracPanel.activeSelf);
        Assert.Equal(0, AracKontrol.ileri);
        Assert.Equal(0, AracKontrol.sol);
        Assert.Equal(1, AracKontrol.elfreni);
        Assert.False(Menu.birTarafCarpti);
        Do("EndLevels retry", "hit Car");
        Assert.True(Menu.birTarafCarpti);
    }

    [Fact]
    public void HitAfterParkingShowsNoGameOver()
    {
        Open(1);
        Park();
        Do("hit Car");
        Assert.False(Scene.menu.gameOverMenuPanel.activeSelf);
        Assert.True(Scene.menu.endLevelMenuPanel.activeSelf);
    }

    [Fact]
    public void FeedErrorAtStartIsLoggedAndNotOpened()
    {
        // Waits up to ten seconds for a logged line containing the expected text; with feedText
        // still empty, the cross-ad press is expected to print "OpenURL " and nothing more.
        WaitFor(() => output.ToString().Contains("feeds.example"));
        Do("MainMenu crossAd");
        Assert.Equal(1, Said("OpenURL "));
    }

    [Fact]
    public void FeedReadsWhatTheServerSends()
    {
        // Port 0 lets the system choose a free port, which is read back from LocalEndpoint to
        // build the URL.
        var server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        Task.Run(() =>
        {
            using var client = server.AcceptTcpClient();
            var stream = client.GetStream();
            // Reads at least one byte of the request before answering with a fixed response whose
            // Content-Length of 18 matches the 18 characters of its body.
            stream.ReadAtLeast(new byte[4096], 1);
            stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 18\r\nConnection: close\r\n\r\nmarket://promo/app"));
        });
        var crossAd = GameObject.Find("StartApp").GetComponent<CrossAd>();
        // Set to null so WaitFor can tell when getFeed has stored the reply; the frames resume the
        // coroutine once the WWW reports done.
        CrossAd.feedText = null;
        crossAd.StartCoroutine(crossAd.getFeed("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/CrossAd.txt"));
        WaitFor(() => CrossAd.feedText != null);
        server.Stop();
        Assert.Equal("market://promo/app", CrossAd.feedText);
    }

    [Fact]
    public void BackKeyQuitsWhenStartAppShowsNoExitAd()
    {
        // StartApp's onBackPressed returns false here, and the game is then expected to quit;
        // Application.Quit also sets Engine.quit.
        Do("back");
        Assert.Equal(1, Said("StartApp: onBackPressed StartApp"));
        Assert.Equal(1, Said("Application.Quit"));
    }

    [Fact]
    public void ViewportFollowsItsMarkersAndTheScreen()
    {
        Do("screen 1000 500");
        // The map camera is expected off on the main menu and on inside a level, with its rect
        // being the markers' box measured against the 1000 by 500 screen.
        Assert.False(Scene.viewport.enabled);
        Open(1);
        Assert.True(Scene.viewport.enabled);
        Assert.Equal(new Rect(0.1f, 0.4f, 0.2f, 0.6f), Scene.viewport.rect);
        Assert.Equal(0.6f, Scene.viewport.orthographicSize);
    }
}
