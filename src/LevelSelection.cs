/*
 * Runs the level picker. In Start, levels up to the saved LevelUnlock count get interactable
 * buttons and the rest show their lock overlays. BtnLevels and BtnLocked are walked with one
 * index, so they must share order and BtnLocked must be at least as long. Picking a level saves
 * its number and loads scene 2 in the background. A static flag raised by the item screen makes
 * every button usable each frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class LevelSelection : MonoBehaviour
{
    [Header("Audio")]

    public AudioClip BtnClickClip;

    AudioSource srcBtnClick;

    [Header("Panels")]
    public GameObject pleaseWaitPannel;
    public GameObject GameTypePannel;
    public GameObject levelSelectionPannel;
    public GameObject MessagePannel;
    public GameObject mainMenu;

    [Header("Levels Button")]
    public GameObject[] BtnLevels;

    [Header("Locked Buttons")]
    public GameObject[] BtnLocked;

    [Header("Video Buttons To Skip")]
    public GameObject[] BtnVideo;

    [Header("Name Of Scenes To Play")]
    public string LevelBasedScene;

    /// <summary>
    /// Set from ItemSelectionMain after unlocking all; while true, every level button is made
    /// usable each frame.
    /// </summary>
    public static bool changeOccour = false;
    public Text ScoreCoin;

    int VideoPosition = 0;

    void Start()
    {
        

        ScoreCoin.text = Preferences.Instance.Coins.ToString();
        srcBtnClick = gameObject.AddComponent<AudioSource>();
        pleaseWaitPannel.SetActive(false);

        for (int i = 0; i < BtnLevels.Length; i++)
        {
            // LevelUnlock is a count, so a value of 3 opens indexes 0 to 2 and keeps index 3
            // onward locked.
            if (i <= Preferences.Instance.LevelUnlock - 1)
            {
                BtnLevels[i].GetComponent<Button>().interactable = true;
                BtnLocked[i].SetActive(false);
            }
            else
            {
                BtnLevels[i].GetComponent<Button>().interactable = false;
                BtnLocked[i].SetActive(true);
            }
        }
    }
    void Update()
    {
        // The flag is not reset in this class, so once raised the unlock loop runs on every frame.
        if (changeOccour)
        {
            UnlockedLevels();
        }
    }

    public void btn_back()
    {
        PlaySound();
        // Shows the main menu script's player pop-up again before returning to the menu.
        FindObjectOfType<MainMenuScript>().playerPopUp.SetActive(true);
        levelSelectionPannel.SetActive(false);
        mainMenu.SetActive(true);
    }

    public void SelectLevelPress(int levelNum)
    {
        PlaySound();
        pleaseWaitPannel.SetActive(true);
        // Stores the one-based level chosen, then loads the level scene.
        Preferences.Instance.Level = levelNum;
        StartCoroutine(LoadYourAsyncScene());

    }

    IEnumerator LoadYourAsyncScene()
    {


        // Loads by build index 2; the loop only yields each frame until the load finishes.
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(2);
         
        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Shows the locked-level message, which wait hides after two seconds.
    /// </summary>
    public void btnLocked()
    {
        MessagePannel.SetActive(true);

        StartCoroutine(wait());

    }

    public void VideoWatched(int Num)
    {
        // Num is one-based, so watching for level 3 unlocks BtnLevels[2] and clears BtnLocked[2].
        BtnLevels[Num - 1].GetComponent<Button>().interactable = true;
        // Overwrites the saved count with Num, so unlocking level 3 stores 3 even if a higher
        // count was saved.
        Preferences.Instance.LevelUnlock = Num;
        BtnLocked[Num - 1].SetActive(false);
        Debug.Log("Watching Video");

    }

    public void UnlockedLevels()
    {
        for (int i = 0; i < BtnLevels.Length; i++)
        {
            BtnLevels[i].GetComponent<Button>().interactable = true;
            BtnLocked[i].SetActive(false);
        }
    }

    public void PlaySound()
    {
        srcBtnClick.clip = BtnClickClip;
        srcBtnClick.Play();
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(2f);
        MessagePannel.SetActive(false);
    }
}
