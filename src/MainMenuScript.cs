/*
 * Handles the main menu's buttons and panels: play, help, language, store, rate, exit, privacy and
 * remove-ads. Start restores the saved sound setting, coin total and the rate and ads flags.
 * Update keeps the coin total current and answers Escape with the exit or rate panel. Most dialogs
 * hide the shared player pop-up and restore it on close, but it stays hidden while the language or
 * help screen is open. Sound is saved under the "Sound" key, where 1 means muted.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ControlFreak2;
using UnityEngine.Events;

public class MainMenuScript : MonoBehaviour
{
    /// <summary>
    /// Found in Start, and searched for again in btn_Remove_Ads if it is still missing.
    /// </summary>
    MyIAPManager inapp;

    [Header("Audio Clip")]
    public AudioClip BtnClickClip;
    AudioSource srcBtnClick;

    [Header("Panels To Hide")]
    public GameObject helpScreen;
    public GameObject  MainMenu;
    public GameObject exit_Panel,rate_Us_Panel,GameType, ItemSelection, LevelSelection, NoInternetConnect,privacyPolicy;

    [Header("Buttons to Hide")]
    public GameObject BtnRateUs;
    public GameObject BtnRemoveAds;

    [Header("Texts")]
    public Text TotalCoins;

    public GameObject language;
    public GameObject Store;

    public GameObject SoundONobj;
    public GameObject SoundOffobj;
    public GameObject playerPopUp;

    private bool isOpen=false;
    // Use this for initialization
    void Start()
    {
        // Seeds the saved coin balance with zero on a fresh install; a saved balance is kept.
        if (!PlayerPrefs.HasKey("coins"))
            Preferences.Instance.Coins = 0;
        // A stored 1 means sound off, here as in the level's scripts.
        if (PlayerPrefs.GetInt("Sound", 0) == 1)
        {
            print("off");
            BtnOnOff(false);
            AudioListener.volume = 0;
        }
        else
        {
            print("on");
            BtnOnOff(true);
            AudioListener.volume = 1;
        }

        // Every button press plays its click through this source, which is added at runtime.
        srcBtnClick = gameObject.AddComponent<AudioSource>();
        TotalCoins.text = Preferences.Instance.Coins.ToString();
        inapp = FindObjectOfType<MyIAPManager>();
        // The rate button is shown only after the player has rated, when RateUs is 1.
        if (Preferences.Instance.RateUs == 1)
        {
            BtnRateUs.SetActive(true);
        }

        if (Preferences.Instance.AdsRemoved == 1)
        {
            BtnRemoveAds.SetActive(false);
        }

        // Sets timeScale to 1 so the two-second panel timers, which use WaitForSeconds and so
        // depend on scaled time, run at normal speed.
        Time.timeScale = 1;
    }

    /// <summary>
    /// Shows exactly one of the two sound icons: true shows the on icon, false the off icon.
    /// </summary>
    public void BtnOnOff(bool active)
    {
        SoundONobj.SetActive(active);
        SoundOffobj.SetActive(!active);
    }

    // Update is called once per frame
    void Update()
    {
        // Escape opens the exit panel once the player has rated; before that, it opens the rate
        // panel.
        if (CF2Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("Escape");
            if (Preferences.Instance.RateUs == 1)
            {
                HideplayerPopUp();
                exit_Panel.SetActive(true);
            }
            else
            {
                rate_Us_Panel.SetActive(true);
                HideplayerPopUp();
            }
        }

        TotalCoins.text = Preferences.Instance.Coins.ToString();
    }

    public void btn_Play()
    {
        PlaySound();
        MainMenu.SetActive(false);
        LevelSelection.SetActive(true);
    }

    public void Language()
    {
        HideplayerPopUp();
        language.SetActive(true);
       
        isOpen = false;
    }

    public void btn_help()
    {
        PlaySound();
      
        HideplayerPopUp();
        MainMenu.SetActive(false);
        helpScreen.SetActive(true);
        isOpen = false;
    }
    public void help_Back()
    {
        PlaySound();


        MainMenu.SetActive(true);
        ShowplayerPopUp();
        helpScreen.SetActive(false );

    }

    public void HideplayerPopUp()
    {
        if (playerPopUp.activeInHierarchy)
        {
            playerPopUp.SetActive(false);
        }
       
    }

   public void ShowplayerPopUp()
    {
        if (!playerPopUp.activeInHierarchy)
        {
            playerPopUp.SetActive(true);
        }

    }




    public void btn_More_Fun()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
        PlaySound();
    }

    public void btn_Remove_Ads()
    {
        PlaySound();
        if (!inapp || inapp == null)
        {
            inapp = FindObjectOfType<MyIAPManager>();
        }

        // Buys the first entry in the static purchase ID list.
        inapp.BuyProductID(MyIAPManager.purchaseIDController[0].purchaseID,0);
    }

    public void btn_Rate_Us()
    {
        // Opens the store listing only when a network is reachable; otherwise a notice shows for
        // two seconds.
        if (Preferences.Instance.CheckInternetConnectivity())
        {
            Debug.Log("In Rate Us");

            // The market scheme opens the store listing for this app's package identifier.
            Application.OpenURL("market://details?id=" + Application.identifier);
            Preferences.Instance.RateUs = 1;
            BtnRateUs.SetActive(true);
        }
        else
        {
            NoInternetConnect.SetActive(true);
            StartCoroutine(waitInternet());
        }
        PlaySound();
    }

    public void btn_rate_yes()
    {
        PlaySound();

        Preferences.Instance.RateUs = 1;

        Application.OpenURL("market://details?id=" + Application.identifier);
        Debug.Log("In Rate Us");

        rate_Us_Panel.SetActive(false);
        // Returns early so the pop-up stays hidden while the language or help screen covers the
        // menu.
        if (language.activeInHierarchy || helpScreen.activeInHierarchy)
        { return;}
        ShowplayerPopUp();
    }
    public void btn_rate_no()
    {
        PlaySound();
        rate_Us_Panel.SetActive(false);

        if (language.activeInHierarchy || helpScreen.activeInHierarchy)
        { return; }
        ShowplayerPopUp();
    }

    public void btn_Exit()
    {
        PlaySound();
        HideplayerPopUp();
        exit_Panel.SetActive(true);
    }

    public void btn_Exit_Yes()
    {
        PlaySound();
        Debug.Log("Exit");
        Application.Quit();
    }

    public void btn_Exit_No()
    {
        PlaySound();
        exit_Panel.SetActive(false);

        if (language.activeInHierarchy || helpScreen.activeInHierarchy)
        { return; }
        ShowplayerPopUp();
    }
    public void btn_PrivacyPolicy()
    {
        PlaySound();
        privacyPolicy.SetActive(true);
        // The check runs the other way here: the pop-up is hidden only when neither screen is
        // open.
        if (language.activeInHierarchy || helpScreen.activeInHierarchy)
        { return; }
        HideplayerPopUp();



    }
    public void btn_Yes()
    {
        Application.OpenURL("https://docs.google.com/document/d/DOCUMENT_ID/edit");

        privacyPolicy.SetActive(false);
        if (language.activeInHierarchy || helpScreen.activeInHierarchy)
        { return; }
        ShowplayerPopUp();
    }
    public void btn_No()
    {
        privacyPolicy.SetActive(false);
        if (language.activeInHierarchy || helpScreen.activeInHierarchy)
        { return; }
        ShowplayerPopUp();
    }

    public void get_Free_Games()
    {
        if (Preferences.Instance.CheckInternetConnectivity())
        {
        }
        else
        {
            NoInternetConnect.SetActive(true);
            StartCoroutine(waitInternet());
        }
        PlaySound();
    }

    public void PlaySound()
    {
        srcBtnClick.clip = BtnClickClip;
        srcBtnClick.Play();
    }

    IEnumerator waitInternet()
    {
        yield return new WaitForSeconds(2f);
        NoInternetConnect.SetActive(false);
    }

    /// <summary>
    /// Returns from the store to item selection; StoreClick does the reverse.
    /// </summary>
    public void BackFromStore()
    {
        ItemSelection.SetActive(true);
        Store.SetActive(false);
    }

    public void StoreClick()
    {
        ItemSelection.SetActive(false);
        Store.SetActive(true);
    }

    /// <summary>
    /// Mutes: shows the off icon, saves 1 and sets the volume to 0, matching Start's reading of 1
    /// as off.
    /// </summary>
    public void SoundON()
    {
        BtnOnOff(false);
        PlayerPrefs.SetInt("Sound", 1);
        AudioListener.volume = 0;
    }

    /// <summary>
    /// Unmutes: shows the on icon, saves 0 and sets the volume back to 1.
    /// </summary>
    public void SoundOFF()
    {
        BtnOnOff(true);
        PlayerPrefs.SetInt("Sound", 0);
        AudioListener.volume = 1;
    }

}
