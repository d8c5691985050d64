/*
 * These tests cover the main menu scene. They check its startup state read from saved values,
 * Escape with the rating prompt, the sound setting shared with levels, and panel navigation. They
 * also cover rating and the offline message, purchases answered through Billing, the store video,
 * level selection with locks, item browsing and unlocking, and the splash settings download. Menu
 * starts a fresh menu with Preferences back to zero, as the checks on Coins and RateUs show. Load
 * then reruns a scene's startup, so values set between the two calls are what that startup reads.
 */
using System.IO;
using ControlFreak2;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void MenuStartShowsSavedStateAndEscapeAsksForRatingFirst()
    {
        Menu();
        Preferences.Instance.Coins = 70;
        // A stored Sound of 1 means muted, so the menu shows SoundOffobj and sets the listener
        // volume to 0.
        PlayerPrefs.SetInt("Sound", 1);
        Preferences.Instance.AdsRemoved = 1;
        Load("MainMenu");
        Assert.Equal(70, Preferences.Instance.Coins);
        Assert.Equal("70", Text("TotalCoins"));
        Assert.True(On("SoundOffobj") && !On("SoundONobj"));
        Assert.Equal(0f, AudioListener.volume);
        Assert.False(On("BtnRemoveAds"));

        // Escape shows the rating prompt while RateUs is 0, and the exit panel once it is 1.
        CF2Input.PressKey(KeyCode.Escape);
        Wait(0.02f);
        Assert.True(On("rate_Us_Panel") && !On("exit_Panel") && !On("playerPopUp"));
        Preferences.Instance.RateUs = 1;
        CF2Input.PressKey(KeyCode.Escape);
        Wait(0.02f);
        Assert.True(On("exit_Panel"));
    }

    [Fact]
    public void SoundToggleIsReadTheSameWayByTheLevel()
    {
        Menu();
        // SoundON stores Sound as 1, which mutes, and the Level scene reads the same key and
        // starts silent.
        Tap(() => S<MainMenuScript>().SoundON());
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(0f, AudioListener.volume);
        Preferences.Instance.Level = 3;
        Load("Level");
        Assert.Equal(0f, AudioListener.volume);

        // SoundOFF sets the key back, and the next level starts at full volume.
        Load("MainMenu");
        Tap(() => S<MainMenuScript>().SoundOFF());
        Assert.True(On("SoundONobj"));
        Load("Level");
        Assert.Equal(1f, AudioListener.volume);
    }

    [Fact]
    public void PanelsOpenAndClose()
    {
        Menu();
        var menu = S<MainMenuScript>();
        Tap(menu.btn_Play);
        Assert.True(On("LevelSelection") && !On("MainMenu"));
        Tap(menu.btn_help);
        Assert.True(On("helpScreen") && !On("playerPopUp"));
        Tap(menu.help_Back);
        Assert.True(On("MainMenu") && On("playerPopUp") && !On("helpScreen"));
        Tap(menu.Language);
        Assert.True(On("language"));
        Tap(menu.btn_PrivacyPolicy);
        // No closes the privacy panel without opening the link; only Yes opens it.
        Tap(menu.btn_No);
        Assert.False(On("privacyPolicy") || Logged("OpenURL https://docs.google.com/document/d/DOCUMENT_ID/edit"));
        Tap(menu.btn_PrivacyPolicy);
        Tap(menu.btn_Yes);
        Assert.True(!On("privacyPolicy") && Logged("OpenURL https://docs.google.com/document/d/DOCUMENT_ID/edit"));
        Tap(menu.btn_More_Fun);
        Assert.True(Logged("OpenURL https://play.google.com/store/apps/developer?id=Sample+Studio"));
        // Exit No closes the panel without a quit. Exit Yes calls Application.Quit, which raises
        // Engine.QuitRequested.
        Tap(menu.btn_Exit);
        Tap(menu.btn_Exit_No);
        Assert.False(On("exit_Panel") || Engine.QuitRequested);
        Tap(menu.btn_Exit_Yes);
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void RateUsOnlineOpensTheMarketAndIsRemembered()
    {
        Menu();
        // When online, rating opens the store page for Application.identifier and stores RateUs as
        // 1.
        Tap(S<MainMenuScript>().btn_Rate_Us);
        Assert.True(Logged("OpenURL market://details?id=" + Application.identifier));
        Assert.Equal(1, Preferences.Instance.RateUs);

        // After Menu, RateUs is 0 again, so Escape shows the prompt. No closes it without rating,
        // and Yes stores 1.
        Menu();
        CF2Input.PressKey(KeyCode.Escape);
        Wait(0.02f);
        Tap(S<MainMenuScript>().btn_rate_no);
        Assert.True(!On("rate_Us_Panel") && On("playerPopUp") && Preferences.Instance.RateUs == 0);
        Tap(S<MainMenuScript>().btn_rate_yes);
        Assert.Equal(1, Preferences.Instance.RateUs);
    }

    [Fact]
    public void OfflineRateUsAndFreeGamesShowNoConnectionForTwoSeconds()
    {
        Menu();
        // When offline, both the rating and free-games buttons show NoInternetConnect for up to 2
        // seconds, and RateUs is not stored.
        Application.internetReachability = NetworkReachability.NotReachable;
        Tap(S<MainMenuScript>().btn_Rate_Us);
        Assert.True(On("NoInternetConnect"));
        Assert.Equal(0, Preferences.Instance.RateUs);
        Wait(2f);
        Assert.False(On("NoInternetConnect"));
        Tap(S<MainMenuScript>().get_Free_Games);
        Assert.True(On("NoInternetConnect"));
    }

    [Fact]
    public void UnpaidPurchaseChangesNothing()
    {
        Menu();
        // Without a paid answer the purchase logs a failure and neither AdsRemoved nor Purchase
        // changes, so the button is back after a reload.
        Tap(S<MainMenuScript>().btn_Remove_Ads);
        Assert.True(Logged("Purchase failed: remove_ads"));
        Assert.Equal(0, Preferences.Instance.AdsRemoved);
        Assert.Equal(0, PlayerPrefs.GetInt("Purchase"));
        Load("MainMenu");
        Assert.True(On("BtnRemoveAds"));
    }

    [Fact]
    public void PaidPurchaseRemovesAdsAndHidesBothButtons()
    {
        Level(2);
        // With a paid answer, unlocking all from the gun store sets Purchase to 1. That makes gun
        // 2 playable without buying and, on the next menu load, counts as ads removed.
        Billing.AnswerPaidForTest(true);
        Touch("Player", "GunPanel");
        Wait(0.6f);
        Assert.True(On("UnlockButton"));
        Tap(S<GunSelection>().UnlockAll);
        Assert.Equal(1, PlayerPrefs.GetInt("Purchase"));
        Assert.False(On("UnlockButton"));
        Tap(S<GunSelection>().RightClick);
        Tap(S<GunSelection>().RightClick);
        Assert.True(On("play") && !On("PurchaseBox2"));
        Load("MainMenu");
        Assert.Equal(1, Preferences.Instance.AdsRemoved);
        Assert.False(On("BtnRemoveAds"));
    }

    [Fact]
    public void StoreVideoAddsFiftyCoins()
    {
        Menu();
        var menu = S<MainMenuScript>();
        Tap(menu.StoreClick);
        Assert.True(On("Store") && !On("ItemSelection"));
        // The video adds 50 coins and leaves the get50Coin flag false.
        Tap(S<StoreHandler>().WatchVideoToget50Clikc);
        Assert.Equal(50, Preferences.Instance.Coins);
        Assert.False(StoreHandler.get50Coin);
        Tap(menu.BackFromStore);
        Assert.True(On("ItemSelection") && !On("Store"));
    }

    [Fact]
    public void LevelSelectionFollowsTheUnlockAndLoadsTheChosenLevel()
    {
        Menu();
        Preferences.Instance.LevelUnlock = 3;
        Tap(S<MainMenuScript>().btn_Play);
        // With LevelUnlock at 3, buttons up to level 3 are playable and later ones show their lock
        // image.
        Assert.True(O("BtnLevel3").GetComponent<Button>().interactable && On("BtnLocked4"));
        Assert.False(O("BtnLevel4").GetComponent<Button>().interactable || On("BtnLocked3"));
        var levels = S<LevelSelection>();
        Tap(levels.btn_back);
        Assert.True(On("MainMenu") && On("playerPopUp") && !On("LevelSelection"));
        Tap(S<MainMenuScript>().btn_Play);
        // SelectLevelPress stores the level and loads the Level scene.
        Tap(() => levels.SelectLevelPress(3));
        Assert.Equal("Level", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal(3, Preferences.Instance.Level);
    }

    [Fact]
    public void LockedLevelsShowTheMessageAndUnlockByVideoOrAll()
    {
        Menu();
        Tap(S<MainMenuScript>().btn_Play);
        var levels = S<LevelSelection>();
        // A locked button shows the message for up to 2 seconds.
        Tap(levels.btnLocked);
        Assert.True(On("MessagePannel"));
        Wait(2f);
        Assert.False(On("MessagePannel"));

        // A watched video unlocks just that level, here 11, and raises LevelUnlock to it while
        // level 10 stays locked. Unlock all on the items screen then opens the rest.
        Tap(() => levels.VideoWatched(11));
        Assert.True(O("BtnLevel11").GetComponent<Button>().interactable);
        Assert.False(On("BtnLocked11"));
        Assert.True(On("BtnLocked10"));
        Assert.Equal(11, Preferences.Instance.LevelUnlock);

        Tap(Items().BtnUnlockAll);
        Assert.True(O("BtnLevel10").GetComponent<Button>().interactable);
        Assert.False(On("BtnLocked10"));
    }

    [Fact]
    public void ItemsBrowseBothWaysAndUnlockWithCoins()
    {
        Menu();
        var items = Items();
        // Browsing wraps around: Prev from Item0 goes to Item3, the last, priced 2000, and two
        // Next steps from there reach Item1.
        Tap(items.btnPrev);
        Assert.True(On("Item3") && !On("Item0"));
        Assert.True(On("LockImage") && Text("Price") == "2000");
        Tap(items.btnNext);
        Tap(items.btnNext);
        Assert.True(On("Item1") && !On("btnPlay"));

        // With no coins, unlocking Item1 shows noMoney for 2 seconds. At 600 coins it costs 500,
        // leaving 100, and "1" is added to the saved list.
        Tap(items.BtnUnLock);
        Assert.True(On("noMoney") && Preferences.Instance.Coins == 0);
        Wait(2f);
        Assert.False(On("noMoney"));
        Tap(items.BtnRewardedVideo);
        Preferences.Instance.Coins = 600;
        Tap(items.BtnUnLock);
        Assert.Equal(100, Preferences.Instance.Coins);
        Assert.Equal("0,1", Preferences.Instance.UnlockedItems);
        Assert.True(On("btnPlay") && !On("LockImage"));

        // Playing Item1 stores Itemselected as 2 and moves on to the game type panel.
        Tap(items.Btnplay);
        Assert.Equal(2, Preferences.Instance.Itemselected);
        Assert.True(On("GameType") && !On("ItemSelection"));
    }

    [Fact]
    public void UnlockAllShowsEveryItemPlayable()
    {
        Menu();
        var items = Items();
        // Unlock all sets UnlockedAll to 1, so even a never-bought item shows as playable without
        // its lock.
        Tap(items.BtnUnlockAll);
        Tap(items.btnNext);
        Assert.True(On("btnPlay") && !On("LockImage") && Preferences.Instance.UnlockedAll == 1);
        Tap(items.BtnMianMenu);
        Assert.True(On("MainMenu") && !On("ItemSelection"));
    }

    [Fact]
    public void SplashSettingsAreStoredFromTheDownload()
    {
        // The settings file holds key and string pairs: CanshowCustomPopup, plus GameNUrl and
        // ImageNUrl for N from 1 to 7.
        var file = Path.GetTempFileName();
        var keys = "<key>CanshowCustomPopup</key><string>1</string>";
        for (int i = 1; i <= 7; i++)
        {
            keys += "<key>Game" + i + "Url</key><string>game" + i + "</string><key>Image" + i + "Url</key><string>image" + i + "</string>";
        }
        File.WriteAllText(file, "<plist><dict>" + keys + "\n</dict></plist>");
        Menu();
        // mainServerUrl is set after Menu and before the MainMenu load, so the startup download
        // reads this local file, and the values are stored by 0.1 seconds.
        GetSplashLink.mainServerUrl = file;
        Load("MainMenu");
        Wait(0.1f);
        Assert.Equal("1", PlayerPrefs.GetString("CanshowCustomPopup"));
        Assert.Equal("game7", PlayerPrefs.GetString("Game7Url"));
        Assert.Equal("image7", PlayerPrefs.GetString("Image7Url"));

        Menu();
        // A path that does not exist makes the download fail, and no key is stored.
        GetSplashLink.mainServerUrl = file + ".missing";
        Load("MainMenu");
        Wait(0.1f);
        Assert.False(PlayerPrefs.HasKey("CanshowCustomPopup"));
    }
}
