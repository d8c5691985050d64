/*
 * Runs the in-level menus (pause, resume, replay, next level, main menu, rate prompt, game over,
 * level complete) and keeps coins, current level, unlocked level and the rate flag in
 * Preferences.Instance. Time.timeScale is set to 1 on start and resume, and to 0 on pause, game
 * over and level complete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    [Header("Panels To Hide")]
    public GameObject LevelComplete;
    public GameObject GameOver, pausePanel, nextButton, RateUsPanel, GamePlayPanel;
    [Header("Total Num of Levels")]
    public int totalLevels;
    public Text TotalCoins;
    bool isLevelComplete;
    public Text pauseCoins;




    void Start()
    {
        Time.timeScale = 1;

        // A stored Sound value of 1 mutes all audio; any other value, including the default 0 when
        // unset, plays at full volume.
        if (PlayerPrefs.GetInt("Sound", 0) == 1)
        {
            AudioListener.volume = 0f;
        }
        else
        {
            AudioListener.volume = 1;
        }
        AudioListener.pause = false;






    }

    private void Update()
    {
        // Refreshed every frame so the label follows any change to the stored coin count.
        TotalCoins.text = Preferences.Instance.Coins.ToString();
    }
    public void btn_Next()
    {
        // Level is raised before reloading the same scene, so the reloaded scene starts on the
        // next level.
        Preferences.Instance.Level++;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void btn_MainMenu()
    {
        AudioListener.volume = 0f;
        SceneManager.LoadScene("MainMenu");
    }

    public void btn_Replay()        // For Finish
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void btn_pause()        // FOR GamePlay
    {
        Time.timeScale = 0;
        AudioListener.volume = 0f;
        pausePanel.SetActive(true);
        GamePlayPanel.SetActive(false);
        pauseCoins.text = Preferences.Instance.Coins.ToString();
    }

    public void btn_resume()
    {
        Time.timeScale = 1;
        if (PlayerPrefs.GetInt("Sound", 0) == 1)
        {
            AudioListener.volume = 0f;
        }
        else
        {
            AudioListener.volume = 1;
        }
        pausePanel.SetActive(false);
        GamePlayPanel.SetActive(true);
    }
    public void btn_Rate()
    {
        RateUsPanel.SetActive(false);
        LevelComplete.SetActive(true);
        // Once RateUs is 1, waitlevelComplete goes straight to the level complete panel instead of
        // this prompt.
        Preferences.Instance.RateUs = 1;
    }

    public void btnRateLatter()
    {
        RateUsPanel.SetActive(false);
        LevelComplete.SetActive(true);
    }

    public void GameOverFunc()
    {
        StartCoroutine(waitGameOver());
    }

    public void levelComplete()
    {
        StartCoroutine(waitlevelComplete());
    }


    IEnumerator waitlevelComplete()
    {
        Debug.Log("Level Complete");
        yield return new WaitForSeconds(0.5f);

        // Unlocking advances only when the finished level is the highest unlocked one, capped at
        // totalLevels: Level 3, LevelUnlock 3, totalLevels 10 gives LevelUnlock 4; replaying level
        // 2 changes nothing.
        if (Preferences.Instance.Level == Preferences.Instance.LevelUnlock)
        {
            if (Preferences.Instance.LevelUnlock < totalLevels)
            {
                Preferences.Instance.LevelUnlock++;
            }

        }

        Time.timeScale = 0;

        if (Preferences.Instance.RateUs == 0)
        {
            RateUsPanel.SetActive(true);
        }

        else
        {
            LevelComplete.SetActive(true);
        }

        GamePlayPanel.SetActive(false);

        // On the last level the next button is hidden, as btn_Next would raise Level past
        // totalLevels.
        if (Preferences.Instance.Level >= totalLevels)
        {
            nextButton.SetActive(false);
        }

    }

    IEnumerator waitGameOver()
    {
        yield return new WaitForSeconds(0.5f);
        GameOver.SetActive(true);
        GamePlayPanel.SetActive(false);
        Time.timeScale = 0f;
    }

}
