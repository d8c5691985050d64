/*
 * Drives a carousel of items where the index i tracks the one on screen. btnNext and btnPrev hide
 * the current item, move i with wrap-around over ItemsList and show the new one. The new item then
 * shows as playable if everything is unlocked; otherwise the saved comma-separated unlocked list
 * decides whether its price and lock appear. Buying takes PricesList[i] from the saved coins and
 * appends i to that list, and Btnplay stores the one-based index for the game. All lasting state
 * goes through the Preferences singleton, and the coin text is refreshed every frame.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ItemSelectionMain : MonoBehaviour
{
    [Header("Item To Buy")]
    public GameObject[] ItemsList;

    [Header("Price For Items")]
    public int[] PricesList;

    [Header("Panels")]
    public GameObject MainMenu;
    public GameObject GameType;
    public GameObject Itemselection;

    [Header("To DeActivate")]
    public GameObject btnUnloack;
    public GameObject btnPlay;
    public GameObject priceImg;
    public GameObject noMoney;
    public GameObject LockImage;
    public GameObject btnUnlockAll;

    /// <summary>
    /// Index into both ItemsList and PricesList, so the two arrays must line up; starts at 0.
    /// </summary>
    int i;

    string UnlockItems = string.Empty;

    [Header("Texts")]
    public Text TotalCoins;
    public Text Price;

    /// <summary>
    /// Rebuilt from the saved string on each check, e.g. "0,3" splits into "0" and "3".
    /// </summary>
    List<string> UnlockedItemsList;

    [Header("Audio Clip")]
    public AudioClip BtnClickClip;
    AudioSource srcBtnClick;

    [Header("Coins on Rewarded Video")]
    public int RewardedCoins = 50;
    void Start()
    {

        TotalCoins.text = Preferences.Instance.Coins.ToString();

        srcBtnClick = gameObject.AddComponent<AudioSource>();
    }

    void Update()
    {
        // Refreshed every frame, so coin changes made by any script show without an explicit
        // update.
        TotalCoins.text = Preferences.Instance.Coins.ToString();
    }

    public void btnNext()
    {
        UnlockItems = Preferences.Instance.UnlockedItems;
        UnlockedItemsList = UnlockItems.Split(',').ToList();
        // With three items, i = 2 fails this test, and the else branch wraps back to item 0.
        if (i < ItemsList.Length - 1)
        {
            ItemsList[i].SetActive(false);
            i++;
            ItemsList[i].SetActive(true); 
        }
        else
        {
            ItemsList[i].SetActive(false);
            i = 0;
            ItemsList[i].SetActive(true); 
        }

        // With everything unlocked, the saved list is not consulted and the item always shows as
        // playable.
        if (Preferences.Instance.UnlockedAll == 1)
        {
            ShowNextUnlockedItem(i);
        }
        else
        {
            showNewItem(i);
        }

        PlaySound();
    }

    public void btnPrev()
    {
        // At i = 0, the else branch wraps to the last item, ItemsList.Length - 1.
        if (i > 0)
        {
            ItemsList[i].SetActive(false);
            i--;
            ItemsList[i].SetActive(true); 
        }
        else
        {
            ItemsList[i].SetActive(false);
            i = ItemsList.Length - 1;
            ItemsList[i].SetActive(true); 
        }
        PlaySound();

        if (Preferences.Instance.UnlockedAll == 1)
        {
            ShowNextUnlockedItem(i);
        }
        else
        {
            showNewItem(i);
        }
    }

    public void BtnMianMenu()
    {
        PlaySound();
        MainMenu.SetActive(true);
        Itemselection.SetActive(false);
    }

    public void Btnplay()
    {
        PlaySound();
        Itemselection.SetActive(false);
        GameType.SetActive(true);
        // Stored one-based, so the first item is saved as 1.
        Preferences.Instance.Itemselected = i + 1;
        Debug.Log("Item Selected" + Preferences.Instance.Itemselected);

    }

    public void BtnUnlockAll()
    {
        // Only the flag is saved. Items are not added to the unlocked list, because showNewItem is
        // skipped whenever UnlockedAll is 1.
        Preferences.Instance.UnlockedAll = 1;
        Debug.Log("All Level Unlocked");
        priceImg.SetActive(false);
        btnUnloack.SetActive(false);
        LockImage.SetActive(false);
        btnPlay.SetActive(true);
        // Raises the static flag that LevelSelection polls in Update to make every level button usable.
        LevelSelection.changeOccour = true;
        btnUnlockAll.SetActive(false);
        PlaySound();
    }

    public void BtnUnLock()
    {
        // Equal coins are enough: 100 coins buys a 100-priced item and leaves 0.
        if (Preferences.Instance.Coins >= PricesList[i])
        {
            Preferences.Instance.Coins = Preferences.Instance.Coins - PricesList[i];
            // Appends with a leading comma, so a saved "0" becomes "0,2" after buying item 2,
            // matching the split in showNewItem.
            Preferences.Instance.UnlockedItems = Preferences.Instance.UnlockedItems + "," + i.ToString();
            priceImg.SetActive(false);
            btnUnloack.SetActive(false);
            LockImage.SetActive(false);
            btnPlay.SetActive(true);

        }
        else
        {
            noMoney.SetActive(true);
            // The not-enough-coins notice hides itself after two seconds.
            StartCoroutine(wait());
        }

        TotalCoins.text = Preferences.Instance.Coins.ToString();
        PlaySound();

    }

    public void BtnRewardedVideo()
    {

        // Adds RewardedCoins at once; the Coins setter saves the new total.
        Preferences.Instance.Coins = Preferences.Instance.Coins + RewardedCoins;
        TotalCoins.text = Preferences.Instance.Coins.ToString();
        PlaySound();

    }
    /// <summary>
    /// Compares the index as text against each saved entry. A match shows the item as playable and
    /// returns; no match shows the price, unlock button and lock. The parameter shadows the field
    /// i.
    /// </summary>
    void showNewItem(int i)
    {

        UnlockItems = Preferences.Instance.UnlockedItems;
        UnlockedItemsList = UnlockItems.Split(',').ToList();
        bool isUnlocked = false;

        for (int j = 0; j < UnlockedItemsList.Count; j++)
        {
            if (i.ToString() == UnlockedItemsList[j])
            {
                isUnlocked = true;
                priceImg.SetActive(false);
                btnUnloack.SetActive(false);
                LockImage.SetActive(false);
                btnPlay.SetActive(true);
                return;
            }
        }

        if (!isUnlocked)
        {
            priceImg.SetActive(true);
            Price.text = PricesList[i].ToString();
            btnPlay.SetActive(false);
            btnUnloack.SetActive(true);
            LockImage.SetActive(true);

        }
    }


    void ShowNextUnlockedItem(int i)
    {
        priceImg.SetActive(false);
        btnUnloack.SetActive(false);
        btnPlay.SetActive(true);
        LockImage.SetActive(false);
    }

    /// <summary>
    /// Hides the notice that BtnUnLock showed, two seconds later.
    /// </summary>
    IEnumerator wait()
    {
        yield return new WaitForSeconds(2f);
        noMoney.SetActive(false);
    }

    /// <summary>
    /// Uses the AudioSource added in Start; each call restarts the click clip from the beginning.
    /// </summary>
    public void PlaySound()
    {
        srcBtnClick.clip = BtnClickClip;
        srcBtnClick.Play();
    }




}
