/*
 * Drives the gun store. Left and right buttons step count through Guns, PurchaseCar buys a gun by
 * index with coins, WatchVideo starts a rewarded ad, and UnlockAll requests in-app product 0.
 * Start seeds missing PlayerPrefs keys, marks gun 0 as owned and shows it. Update refreshes the
 * coin text, applies a bought unlock-all to every gun key and toggles the arrows from count.
 * PlayClick saves the choice and switches back to the main view through GunPanel.instance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

/// <summary>
/// Shows one gun at a time, indexed by count. Ownership is stored per gun in "Gun"+index (1 means
/// owned); the balance is Preferences' Coins, as every other script keeps it.
/// </summary>
public class GunSelection : MonoBehaviour
{
    public GameObject[] Guns;
    public GameObject Left;
    public Text coin;
    public GameObject UnlockButton;
    public GameObject Nomoney;
    public GameObject Right;
    public int[] Prices;
    public int count;
    MyIAPManager inApp;

    public GameObject player;
    public int OnRewardCoin = 10;
    

    // Start is called before the first frame update
    void Start()
    {
        Time.timeScale = 1;
        Nomoney.SetActive(false);
        inApp = FindObjectOfType<MyIAPManager>();
     
        
        if (!PlayerPrefs.HasKey("coins"))
            PlayerPrefs.SetInt("coins", 0);
        if (!PlayerPrefs.HasKey("Gun"))
            PlayerPrefs.SetInt("Gun", 0);

        if (PlayerPrefs.GetInt("Purchase") == 1)
        {
            UnlockButton.SetActive(false);
        }

        // Any missing ownership key is created as 0 and every gun is hidden, so only the gun shown
        // below stays visible.
        for (int i = 0; i < Guns.Length; i++)
        {
            if (!PlayerPrefs.HasKey("Gun" + i))
                PlayerPrefs.SetInt("Gun" + i, 0);
            Guns[i].SetActive(false);
        }

        count = 0;
        PlayerPrefs.SetInt("Gun" + 0, 1);
        Guns[count].SetActive(true);
        coin.text = Preferences.Instance.Coins.ToString();
        Guns[count].SetActive(true);
        if (!PlayerPrefs.HasKey("Sound"))
            PlayerPrefs.SetInt("Sound", 0);
        // A stored Sound of 0 means audio on at volume 1; any other value mutes the listener.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
        AudioListener.volume = 1; }
        else
        {
        AudioListener.volume = 0; }

    }

    public void LeftCLick()
    {
        // From 0, count is clamped back to 0 and nothing changes. Otherwise the gun to the right
        // is hidden: from 2, count becomes 1, Guns[2] hides and Guns[1] shows.
        count--;
        if (count < 0)
        {
            count = 0;
        }
        else
        {
            Guns[count + 1].SetActive(false);
            Guns[count].SetActive(true);
        }

    }

    public void RightClick()
    {
        count++;
        if (count >= Guns.Length)
        {
            count = Guns.Length;
        }
        else
        {
            Guns[count - 1].SetActive(false);
            Guns[count].SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        coin.text = Preferences.Instance.Coins.ToString();
        if (PlayerPrefs.GetInt("Purchase") == 1)
        {
            UnlockButton.SetActive(false);
            // The paid product 0, bought here or from the menu, owns every gun.
            for (int i = 0; i < Guns.Length; i++)
                PlayerPrefs.SetInt("Gun" + i, 1);
        }

        // Left shows only above index 0, and Right shows only below the last index; with a single
        // gun, both stay hidden.
        if (count == 0)
        {
            Left.SetActive(false);
        }

        if (count > 0)
        {
            Left.SetActive(true);
        }

        if (count >= Guns.Length - 1)
        {
            Right.SetActive(false);
        }

        if (count < Guns.Length - 1)
        {
            Right.SetActive(true);
        }
    }

    public void UnlockAll()
    {
        // Nothing here grants the guns; Update does that once PlayerPrefs Purchase reads 1.
        inApp.BuyProductID(MyIAPManager.purchaseIDController[0].purchaseID, 0);
    }

    public void UnlockedLevel()
    {
    }

    public void PurchaseCar(int no)
    {
        // With 100 coins and a price of 150, the no-money notice shows for two seconds until
        // DeActive hides it. With a price of 100, the gun is bought and the balance drops to 0.
        if (Prices[no] > Preferences.Instance.Coins)
        {
            Nomoney.SetActive(true);
            Invoke("DeActive", 2f);
        }
        else
        {
            Preferences.Instance.Coins = Preferences.Instance.Coins - Prices[no];
            PlayerPrefs.SetInt("Gun" + no, 1);
            coin.text = Preferences.Instance.Coins.ToString();

        }
    }

    public void WatchVideo()
    {
        Debug.Log("Watch Video is called");
        PlayerPrefs.SetInt("reward", 1);
        FindObjectOfType<ShowAds>().ShowRewardedAd();
    }


    public void OnRewardCoinSuccess()
    {
        Preferences.Instance.Coins = Preferences.Instance.Coins + OnRewardCoin;
        coin.text = Preferences.Instance.Coins.ToString();
        Debug.Log("Reward Received");
    }

    

    public void PlayClick()
    {
        // The chosen index goes under the plain Gun key, separate from the per-gun ownership keys.
        PlayerPrefs.SetInt("Gun", count);
        levelManager.instance.Seelectes();
        // Undoes GunPanel's openPanel, so GunPanel.instance must already be set by its Start.
        GunPanel.instance.gunSelectionCam.SetActive(false);
        player.GetComponent<Animator>().SetBool("rifle", true);
        GunPanel.instance.mainPanel.SetActive(true);

        GunPanel.instance.MainCam.SetActive(true);
        GunPanel.instance.GunStore.SetActive(false);
    }

    public void DeActive()
    {
        Nomoney.SetActive(false);
    }
}
