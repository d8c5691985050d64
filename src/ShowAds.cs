using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows a rewarded video; once it is watched to the end, gives the reward that the caller set up.
/// </summary>
public class ShowAds : MonoBehaviour
{
    public void ShowRewardedAd()
    {
        Advertisement.Show("rewardedVideo", HandleShowResult);
    }

    void HandleShowResult(ShowResult result)
    {
        if (result != ShowResult.Finished)
        {
            return;
        }

        // GunSelection.WatchVideo sets "reward", the store's button sets get50Coin, and the level
        // skip sets neither.
        if (PlayerPrefs.GetInt("reward") == 1)
        {
            PlayerPrefs.SetInt("reward", 0);
            FindObjectOfType<GunSelection>().OnRewardCoinSuccess();
        }
        else if (StoreHandler.get50Coin)
        {
            StoreHandler.get50Coin = false;
            Preferences.Instance.Coins = Preferences.Instance.Coins + 50;
        }
        else
        {
            // Found like GunSelection: on level 1 the tutorial disables levelManager before its
            // Start sets instance.
            FindObjectOfType<levelManager>().LevelSkipSuccess();
        }
    }
}
