/*
 * Runs a level's play scene. Start restores sound and resets the kill count. Two seconds later
 * StoryCreate activates the object for the saved one-based Level, moves the player to its spawn
 * point and shows the objective. The wait coroutine then swaps the objective for the level's hint
 * and a play button, and Story turns on the main camera, the HUD and level-specific player aids.
 * Each frame, Update shows kills over total, runs the countdown and shows a water effect while
 * TEsting has set IsFiring and TEstingup has not cleared it. Levels, spawningPoints, canvasHint,
 * newCam and cam are indexed by Level - 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class levelManager : MonoBehaviour
{
    /// <summary>
    /// Set in Start to the most recent instance to run, giving other scripts static access.
    /// </summary>
    public static levelManager instance;
    [Header("Level To Active")]
    public GameObject[] Levels;
    [Header("Players")]
    public GameObject Players;
    public GameObject playerChild;

    [Header("Spawning points Players")]
    public GameObject[] spawningPoints;


    int curLevel;
    int selectedPlayer;
    [Header("Camera Views On Screen")]
    public GameObject C1, C2, C3, C4;
    [Header("Gun Selection")]
    public GameObject[] Guns;
    public GameObject selectGun;

    public GameObject mainPanel;
    public GameObject levelFail;
    public GameObject ObjectivePanel;
    public GameObject controlerPanel;
    public GameObject playBtn;
    public GameObject countEnemy;
    public GameObject playerH;
    public GameObject mainCam;
    public GameObject storyOne;
    public GameObject[] newCam;
    public GameObject[] mainParticle;
    public GameObject[] cam;
    public string[] imageText;
    public Text textObject;

    public bool TestPlay;
    public int LevelNumber;

    public Image times;

    /// <summary>
    /// Countdown length in seconds; 240 is four minutes, and the fill image runs from 1 down to 0.
    /// </summary>
    public float timer = 240;
    /// <summary>
    /// Holds the starting timer value as the denominator of the fill ratio.
    /// </summary>
    float timeslow;
    int Minutes;
    int Seconds;

    bool IsFiring;

    public AccidentScript accident;

    public Text count;

    public GameObject[] canvasHint;

    public GameObject levelComp;

    public GameObject CFCanvas;

    public GameObject stickHint;

    int GunNo;

    public Text _scoreCoin;
    public Text _FailScore;
    public GameObject waterPart;

    bool isfinished;

    void Start()
    {
        instance = this;
        // Same Sound key as the main menu, where 1 means muted.
        if (PlayerPrefs.GetInt("Sound", 0) == 1)
        {
            AudioListener.volume = 0;
        }
        else
        {
            AudioListener.volume = 1;
        }

        mainCam.GetComponent<Animator>().enabled = false;
        // GetInt returns 0 when no gun has been saved.
        GunNo = PlayerPrefs.GetInt("Gun");

        timeslow = timer;
        
        GameManagers.Instance.enemyDie = 0;
        // Counts only Enemy-tagged objects active now; StoryCreate counts again after the level
        // object is enabled.
        GameManagers.Instance.TotalEnemy = GameObject.FindGameObjectsWithTag("Enemy").Length;
        Invoke("StoryCreate", 2f);


    }

    void StoryCreate()
    {
        mainCam.gameObject.SetActive(false);
        // Only level 5 runs the staged reveal of the C2, C3 and C4 views.
        if (Preferences.Instance.Level == 5)
        {
            StartCoroutine("WaitScreen");
        }
        curLevel = Preferences.Instance.Level;
        selectedPlayer = Preferences.Instance.Itemselected;
        // Level 3 activates Levels[2]; the spawn point below uses the same offset.
        Levels[(curLevel - 1)].SetActive(true);
        ObjectivePanel.SetActive(true);
        accident.OnPolice();
        Players.transform.position = spawningPoints[Preferences.Instance.Level - 1].transform.position;
        Players.transform.rotation = spawningPoints[Preferences.Instance.Level - 1].transform.rotation;

        GameManagers.Instance.TotalEnemy = GameObject.FindGameObjectsWithTag("Enemy").Length;
        StartCoroutine("wait");
        CancelInvoke("StoryCreate");

    }

    IEnumerator wait()
    {

        // The objective stays up 12 seconds; the hint then shows, and the play button appears
        // after 3 more seconds, 15 in all.
        yield return new WaitForSeconds(12f);
        ObjectivePanel.SetActive(false);

        canvasHint[Preferences.Instance.Level - 1].SetActive(true);
        newCam[Preferences.Instance.Level - 1].GetComponent<CamForward>().enabled = false;
        yield return new WaitForSeconds(3f);
        playBtn.SetActive(true);
        StopCoroutine("wait");

    }
    public void Story()
    {
        canvasHint[Preferences.Instance.Level - 1].SetActive(false);
        playBtn.SetActive(false);
        mainCam.gameObject.SetActive(true);

        mainPanel.SetActive(true);
        cam[Preferences.Instance.Level - 1].gameObject.SetActive(false);

        // Uses Level itself as the index, unlike the Level - 1 arrays around it, so level 2 reads
        // mainParticle[2]; empty slots are skipped.
        if (mainParticle[Preferences.Instance.Level])
        {
            mainParticle[Preferences.Instance.Level].SetActive(true);
        }

        // The enemy counter and playerH show on levels 2, 4, 5, 6, 8, 9, 10 and 11.
        if (Preferences.Instance.Level == 2 || Preferences.Instance.Level == 4 ||
            Preferences.Instance.Level == 5 || Preferences.Instance.Level == 6 || Preferences.Instance.Level == 8
            || Preferences.Instance.Level == 9 || Preferences.Instance.Level == 10 || Preferences.Instance.Level == 11)
        {
            print(Preferences.Instance.Level);
            countEnemy.SetActive(true);
            playerH.SetActive(true);
        }

        // The same list without levels 4 and 8: these levels give the player a trigger sphere of
        // radius 70 and a LookAtEnemy component.
        if (Preferences.Instance.Level == 2 || Preferences.Instance.Level == 5 || Preferences.Instance.Level == 6 || Preferences.Instance.Level == 9 || Preferences.Instance.Level == 10 || Preferences.Instance.Level == 11)
        {
            playerChild.AddComponent<SphereCollider>().isTrigger = true;
            playerChild.GetComponent<SphereCollider>().radius = 70;

            playerChild.AddComponent<LookAtEnemy>();
        }

        MapMarker[] markers = FindObjectsOfType<MapMarker>();

        for (int i = 0; i < markers.Length; i++)
        {
            markers[i].enabled = true;
        }

        cam[Preferences.Instance.Level - 1].gameObject.SetActive(false);
        CancelInvoke();
    }

    private void Update()
    {
        count.text = GameManagers.Instance.enemyDie + "/" + GameManagers.Instance.TotalEnemy;

        OnGameTimer();
        if (IsFiring)
        {
            if (!isfinished)
            {
                waterPart.SetActive(true);
                // The same fixed rotation is applied in both branches every frame.
                waterPart.transform.localRotation = Quaternion.Euler(new Vector3(-88, 8, 0));
            }
        }
        else
        {
            waterPart.SetActive(false);
            waterPart.transform.localRotation = Quaternion.Euler(new Vector3(-88, 8, 0));
        }
    }

    public void Seelectes()
    {
        // Keeps the gun whose index matches the saved Gun key and destroys the rest; with GunNo 1
        // and three guns, Guns[0] and Guns[2] are destroyed.
        GunNo = PlayerPrefs.GetInt("Gun");
        for (int i = 0; i < Guns.Length; i++)
        {

            if (i == GunNo)
            {

                selectGun = Guns[i];
            }
            else
            {

                Destroy(Guns[i]);
            }
            selectGun.SetActive(true);
        }

    }

    void OnGameTimer()
    {

        // At 120 of 240 seconds, the fill is 0.5, Minutes is 2 and Seconds is 0.
        if (timer > 0)
        {
            timer -= Time.deltaTime;
            times.fillAmount = timer / timeslow;
            Minutes = GetLeftMinutes();
            Seconds = GetLeftSeconds();
        }
        else if (timer < 0)
        {
            // Once the timer is below zero, the controls are hidden and OnFail is scheduled two
            // seconds ahead; this repeats on every later frame.
            controlerPanel.SetActive(false);
            Invoke("OnFail", 2f);
        }
    }

    void OnFail()
    {
        levelFail.SetActive(true);
        _FailScore.text = Preferences.Instance.Coins.ToString();
        CancelInvoke("OnFail");
    }

    int GetLeftMinutes()
    {
        // For example, 125.4 seconds gives 2.
        return Mathf.FloorToInt(timer / 60);
    }


    int GetLeftSeconds()
    {
        // The remainder after whole minutes, so 125.4 seconds gives 5.
        return Mathf.FloorToInt(timer % 60);
    }

    public void OnLevelSkip()
    {
        FindObjectOfType<ShowAds>().ShowRewardedAd();
    }

    public void LevelSkipSuccess()
    {

        // Advances the saved level and reloads the current scene, so StoryCreate sets up the next
        // level.
        Preferences.Instance.Level++;
        Application.LoadLevel(Application.loadedLevel);
    }

    IEnumerator WaitScreen()
    {
        // Reveals C2, C3 and C4 at 4, 6 and 8 seconds after the coroutine starts.
        yield return new WaitForSeconds(4f);
        C2.SetActive(true);
        yield return new WaitForSeconds(2f);
        C3.SetActive(true);
        yield return new WaitForSeconds(2f);
        C4.SetActive(true);
    }

    public void TEsting()
    {
        IsFiring = true;
    }

    public void TEstingup()
    {
        IsFiring = false;
    }

    public void OnAttack()
    {
        // Only on level 4 does this trigger the player's attack animation.
        if (Preferences.Instance.Level == 4)
        {
            Players.GetComponent<Animator>().SetTrigger("attack");
        }
    }
}
