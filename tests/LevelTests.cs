/*
 * These tests cover the flow of a level and the progress it saves. They check the timed intro of
 * objective, hint and play button, the extras Story adds per level, the countdown failure, pause,
 * completion with its unlocks and rating prompt, game over, and the level 1 tutorial. They also
 * cover coins, fires, camera moves, the typewriter text, level skip, timed objects and saved
 * values across scene loads. Most checks pin a moment between a false assertion and a true one a
 * fraction of a second apart.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Play;

public class LevelTests
{
    [Fact]
    public void LevelStartShowsTheObjectiveThenTheHintThenPlay()
    {
        Level(2);
        // The objective panel is up at 2 seconds and has given way to the hint by 14, with the
        // enemy count at 0/2. The play button joins by 17 seconds.
        Wait(2f);
        Assert.True(On("Level2") && On("ObjectivePanel") && On("police"));
        // The player is placed at the level's spawn point, spawn2 on level 2.
        Assert.Equal(O("spawn2").transform.position, O("Player").transform.position);
        Wait(12f);
        Assert.Equal("0/2", Text("count"));
        Assert.True(On("canvasHint2") && !On("ObjectivePanel") && !On("playBtn"));
        Wait(3f);
        Assert.True(On("playBtn"));
        Tap(S<levelManager>().Story);
        Assert.True(On("mainPanel") && On("mainParticle2") && On("countEnemy") && On("playerH") && !On("canvasHint2"));
        // On level 2, Story sets the auto-aim trigger radius to 70 and adds LookAtEnemy, and it
        // turns on the level's map marker.
        Assert.Equal(70f, O("playerChild").GetComponent<SphereCollider>().radius);
        Assert.NotNull(O("playerChild").GetComponent<LookAtEnemy>());
        Assert.True(O("Level2").GetComponent<MapMarker>().enabled);
    }

    [Fact]
    public void StoryAddsCounterAndAutoAimOnlyOnTheirLevels()
    {
        // Level 3 gets neither the enemy counter nor auto-aim; level 4 gets the counter only.
        Level(3);
        Story();
        Assert.False(On("countEnemy") || O("playerChild").GetComponent<LookAtEnemy>());
        Level(4);
        Story();
        Assert.True(On("countEnemy"));
        Assert.Null(O("playerChild").GetComponent<LookAtEnemy>());
    }

    [Fact]
    public void LevelFiveShowsItsExtraCameraViews()
    {
        Level(5);
        // On level 5, view C2 is on at 6 seconds, and C3 and C4 come on by 10.
        Wait(6f);
        Assert.True(On("C2") && !On("C3"));
        Wait(4f);
        Assert.True(On("C3") && On("C4"));
    }

    [Fact]
    public void CountdownRunsOutAndShowsTheFailurePanel()
    {
        Level(3);
        Preferences.Instance.Coins = 35;
        // Half the bar is left at 120 seconds, so the countdown runs about 240. When it ends the
        // controls hide, and the fail panel follows within 2 seconds, showing the 35 coins set
        // above.
        Wait(120f);
        Assert.Equal(0.5f, Fill("times"), 2);
        Wait(120.1f);
        Assert.False(On("controler"));
        Assert.False(On("levelFail"));
        Wait(2f);
        Assert.True(On("levelFail"));
        Assert.Equal("35", Text("_FailScore"));
    }

    [Fact]
    public void PauseStopsTimeAndResumeRestoresSound()
    {
        Level(3);
        var game = S<GameManager>();
        // Pausing zeroes both the time scale and the listener volume, and resume sets both back to
        // 1.
        Tap(game.btn_pause);
        Assert.True(Time.timeScale == 0 && AudioListener.volume == 0 && On("pausePanel") && !On("GamePlayPanel"));
        Tap(game.btn_resume);
        Assert.True(Time.timeScale == 1 && AudioListener.volume == 1 && !On("pausePanel") && On("GamePlayPanel"));
    }

    [Fact]
    public void LevelCompleteUnlocksTheNextAndAsksForARatingFirst()
    {
        Level(1);
        var game = S<GameManager>();
        // Completing level 1 unlocks level 2 within half a second. While RateUs is 0, it shows the
        // rating panel in place of the complete panel, with time stopped.
        Tap(game.levelComplete);
        Wait(0.5f);
        Assert.Equal(2, Preferences.Instance.LevelUnlock);
        Assert.True(On("RateUsPanel") && !On("LevelComplete") && !On("GamePlayPanel") && Time.timeScale == 0);
        // Rate later just closes the prompt; only btn_Rate stores RateUs as 1.
        Tap(game.btnRateLatter);
        Assert.True(On("LevelComplete") && Preferences.Instance.RateUs == 0);
        Tap(game.btn_Rate);
        Assert.Equal(1, Preferences.Instance.RateUs);

        // Next raises Level to 2 and restores time. With RateUs now 1, completing level 2 shows
        // the complete panel and its next button directly, and unlock moves to 3.
        Tap(game.btn_Next);
        Wait(0.02f);
        Assert.Equal(2, Preferences.Instance.Level);
        Assert.Equal(1f, Time.timeScale);
        Tap(S<GameManager>().levelComplete);
        Wait(0.5f);
        Assert.True(On("LevelComplete") && On("nextButton") && Preferences.Instance.LevelUnlock == 3);
    }

    [Fact]
    public void LastLevelHasNoNextAndAReplayedLevelUnlocksNothing()
    {
        // Level 11 is the last one, so completing it shows no next button and LevelUnlock stays at
        // 11.
        Level(11);
        Preferences.Instance.LevelUnlock = 11;
        Tap(S<GameManager>().levelComplete);
        Wait(0.5f);
        Assert.False(On("nextButton"));
        Assert.Equal(11, Preferences.Instance.LevelUnlock);
        // Completing level 2 with 5 already unlocked leaves 5 rather than lowering it.
        Level(2);
        Preferences.Instance.LevelUnlock = 5;
        Tap(S<GameManager>().levelComplete);
        Wait(0.5f);
        Assert.Equal(5, Preferences.Instance.LevelUnlock);
    }

    [Fact]
    public void GameOverReplayAndMainMenu()
    {
        Level(3);
        // GameOverFunc stops time. Replay restarts level 3 at full speed, and main menu loads the
        // MainMenu scene.
        Tap(S<GameManager>().GameOverFunc);
        Wait(0.5f);
        Assert.True(On("GameOver") && Time.timeScale == 0);
        Tap(S<GameManager>().btn_Replay);
        Wait(0.02f);
        Assert.True(Time.timeScale == 1 && !On("GameOver") && Preferences.Instance.Level == 3);
        Tap(S<GameManager>().btn_MainMenu);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TutorialRunsFromIntroToTheNextObjective()
    {
        Level(1);
        // Level 1 runs the tutorial, so levelManager stays disabled.
        Assert.False(S<levelManager>().enabled);
        // The destination shows by 3 seconds. The fade image comes by 5, with the camera animator
        // stopped, and the joystick hint by 9.
        Wait(3f);
        Assert.True(On("destinationPoint") && !On("imgFadeOut"));
        Wait(2f);
        Assert.True(On("imgFadeOut") && !O("mainCam").GetComponent<Animator>().enabled);
        Wait(4f);
        Assert.True(On("jotStickHint") && On("mainCanvas") && !On("touchPad") && !On("imgFadeOut"));

        // Reaching the destination hides the joystick and stops movement, which comes back 2
        // seconds later. The next hints show at 6 and 13 seconds after the touch.
        Touch("Player", "destinationPoint");
        Assert.True(On("touchPad") && !On("joyStick") && !On("P1") && !On("jotStickHint"));
        Assert.False(S<MoveBehaviour>().enabled);
        Wait(2f);
        Assert.True(S<MoveBehaviour>().enabled);
        Wait(4f);
        Assert.True(On("imageHint") && On("handImg"));
        Wait(7f);
        Assert.True(On("otherHint") && On("controler") && !On("sprintbtn") && !On("handImg"));

        // Pressing Fly moves on to the hand hint, and 5 seconds later the next objective shows
        // with its map marker on.
        Press("Fly");
        Wait(0.2f);
        Assert.True(On("otherhand") && On("imgHandHint") && !On("flyBtn") && !On("otherHint"));
        Wait(5f);
        Assert.True(On("FindDes") && On("PartDes") && On("joyStick") && !On("otherhand"));
        Assert.True(O("PartDes").GetComponent<MapMarker>().enabled);

        // A second arrival leaves the joystick and movement on.
        Touch("Player", "destinationPoint");
        Assert.True(On("joyStick") && S<MoveBehaviour>().enabled);
    }

    [Fact]
    public void CoinNodeAddsFiveAndShowsTheNext()
    {
        Level(3);
        // A coin adds 5, updates the score label, and shows the next coin in place of itself.
        Touch("Player", "coin1");
        Assert.Equal(5, Preferences.Instance.Coins);
        Assert.True(On("coin2") && !On("coin1"));
        Assert.Equal("5", Text("score"));
    }

    [Fact]
    public void FiresGoOutFourSecondsAfterReachedAndTheSecondDropsTheTank()
    {
        Level(3);
        Story();
        // Picking up the hose gives the water rifle pose and shows the extinguishing point.
        Touch("Player", "hose");
        Assert.True(Anim("Player", "waterrifle") && On("extuisgPoint") && !On("hose"));
        // fire1 is reached at 0 seconds and again at 1. It still goes out between 3.9 and 4.1
        // seconds after the first touch, so the repeat doesn't restart its timer.
        Touch("Player", "fire1");
        Wait(1f);
        Touch("Player", "fire1");
        Wait(1f);
        Touch("Player", "fire2");
        Wait(1.9f);
        Assert.True(On("fire1"));
        Wait(0.2f);
        Assert.False(On("fire1"));
        // The fire reached twice counts once; the other still burns.
        Wait(1f);
        Assert.True(On("fire2") && !On("signPart"));
        // fire2 goes out about 4 seconds after it was reached. That ends the task: the sign effect
        // shows, the rifle pose is dropped, and waterTang is unparented and given a Rigidbody.
        Wait(1f);
        Assert.True(On("signPart") && !On("fire2") && !Anim("Player", "waterrifle"));
        Assert.Null(O("waterTang").transform.parent);
        Assert.NotNull(O("waterTang").GetComponent<Rigidbody>());
    }

    [Fact]
    public void HosePointOnLevelFourRaisesTheBat()
    {
        Level(4);
        Story();
        // On level 4 the hose point gives the hit pose instead of the water rifle.
        Touch("Player", "hose");
        Assert.True(Anim("Player", "hit") && !Anim("Player", "waterrifle"));
    }

    [Fact]
    public void CamerasMoveAsTheirCommentsSay()
    {
        Level(5);
        // Over the second after 2.02 seconds, newCam5 closes on spawn5 by about 1 unit, while
        // CamMove and camRotet move 1 unit toward -z.
        Wait(2.02f);
        var forward = O("newCam5").transform;
        var start = Vector3.Distance(forward.position, O("spawn5").transform.position);
        var back = O("CamMove").transform.position;
        Wait(1f);
        Assert.Equal(start - 1f, Vector3.Distance(forward.position, O("spawn5").transform.position), 1);
        Assert.Equal(back.z - 1f, O("CamMove").transform.position.z, 1);
        Assert.Equal(back.z - 1f, O("camRotet").transform.position.z, 1);
        // CamRo keeps its distance from the player's position as it moves, and 20 seconds later
        // TargetPoint has reached that position.
        var player = O("Player").transform.position;
        var orbit = Vector3.Distance(O("CamRo").transform.position, player);
        Wait(1f);
        Assert.Equal(orbit, Vector3.Distance(O("CamRo").transform.position, player), 0);
        Wait(20f);
        Assert.True(Vector3.Distance(player, O("TargetPoint").transform.position) < 0.01f);
    }

    [Fact]
    public void TypewriterShowsALetterEachPauseAndSkipShowsAll()
    {
        Level(3);
        var writer = S<TypeWriterEffects>();
        // The first letter shows at once and three more within 0.6 seconds.
        Assert.Equal("P", Text("textComp"));
        Wait(0.6f);
        Assert.Equal("Put ", Text("textComp"));
        // Skip writes the whole message at once, and the later wait shows that no letters are
        // added after it.
        Tap(() => writer.Skip(O("textComp").GetComponent<Text>(), writer.message[2]));
        Assert.Equal("Put out the fires.", Text("textComp"));
        Wait(1f);
        Assert.Equal("Put out the fires.", Text("textComp"));
    }

    [Fact]
    public void LevelSkipPlaysTheAdThenLoadsTheNextLevel()
    {
        Level(3);
        // OnLevelSkip raises Level to 4 and loads the Level scene; Level4 replaces Level3 within
        // about 2 seconds.
        Tap(S<levelManager>().OnLevelSkip);
        Assert.Equal(4, Preferences.Instance.Level);
        Assert.Equal("Level", SceneManager.GetActiveScene().name);
        Wait(2.02f);
        Assert.True(On("Level4") && !On("Level3"));
        levelManager.instance = null;   // as in a run whose first level is 1, where it is never set
        Level(1);
        Tap(S<levelManager>().OnLevelSkip);
        Assert.Equal(2, Preferences.Instance.Level);
    }

    [Fact]
    public void TimedObjectsHideOrDestroyAfterTheirLifeTime()
    {
        Level(3);
        // part hides and TimeToLives is destroyed between 0.9 and 1.1 seconds in.
        Wait(0.9f);
        Assert.True(On("part") && O("TimeToLives"));
        Wait(0.2f);
        Assert.False(On("part"));
        Assert.Null(O("TimeToLives"));
        // Turning TimeToLive off and on again starts its timer anew, so part, shown again, is
        // hidden 1.1 seconds later.
        O("TimeToLive").SetActive(false);
        O("part").SetActive(true);
        O("TimeToLive").SetActive(true);
        Wait(1.1f);
        Assert.False(On("part"));
    }

    [Fact]
    public void SavedProgressSurvivesASceneLoadAndResetClearsIt()
    {
        Menu();
        // Values set through both Preferences and PlayerPrefs must survive a load of Level
        // followed by MainMenu, which runs the menu's startup again.
        Preferences.Instance.LevelUnlock = 4;
        Preferences.Instance.UnlockedItems = "0,2";
        PlayerPrefs.SetInt("Gun", 2);
        Preferences.Instance.FreeModeVideo = 1;
        Load("Level");
        Load("MainMenu");
        Assert.Equal(4, Preferences.Instance.LevelUnlock);
        Assert.Equal("0,2", PlayerPrefs.GetString("unlockedItems"));
        Assert.True(PlayerPrefs.GetInt("freeMode") == 1 && PlayerPrefs.GetInt("freeModeVideo") == 0);
        // Reset brings back the defaults, LevelUnlock 1 and UnlockedItems "0", and it also removes
        // keys written straight to PlayerPrefs, such as Gun.
        Preferences.Instance.Reset();
        Assert.Equal(1, Preferences.Instance.LevelUnlock);
        Assert.Equal("0", Preferences.Instance.UnlockedItems);
        Assert.False(PlayerPrefs.HasKey("Gun"));
    }
}
