/*
 * Keeps saved progress and settings in one lazily created instance, loaded from PlayerPrefs the
 * first time Instance is read. Each getter returns the cached field. Each setter stores the value,
 * writes every field back to PlayerPrefs and flushes to disk. Reset deletes all PlayerPrefs keys,
 * including the Sound key other scripts write, then reloads the defaults.
 */
using UnityEngine;

public class Preferences
{
    private static Preferences _instance;

    private int _score;
    private int _coins;
    private int _rateUs;
    private int _unlockedAll;
    private int _freeModeVideo;
    private int _adsRemoved;


    /// <summary>
    /// These initial values are replaced by Load in the constructor, so the PlayerPrefs defaults
    /// apply: for example, Itemselected and Control both start at 0, not 1.
    /// </summary>
    private int _levelSelected = 1;

    private int _levelUnlock = 1;

    private string _unlockedItems = "1";

    private int _itemselected=1;

    private int _control = 1;

    private Preferences()
    {
        Load();
    }
    public static Preferences Instance
    {
        get
        {
            // Created on first access without locking; the PlayerPrefs calls in Load also need
            // Unity's main thread.
            if (_instance == null)
            {
                _instance = new Preferences();
            }

            return _instance;
        }
    }

    private void Load()
    {
        _levelSelected = PlayerPrefs.GetInt("level", 1);
        _levelUnlock = PlayerPrefs.GetInt("levelUnlock", 1);
        _score = PlayerPrefs.GetInt("score", 0);
        _rateUs = PlayerPrefs.GetInt("rateUs", 0);
        _control = PlayerPrefs.GetInt("control", 0);
        _coins = PlayerPrefs.GetInt("coins", 0);
        // The default "0" marks item 0 as unlocked on a fresh install; the item screen reads this
        // as a comma-separated list.
        _unlockedItems = PlayerPrefs.GetString("unlockedItems", "0");
        _itemselected = PlayerPrefs.GetInt("itemselected", 0);
        _unlockedAll = PlayerPrefs.GetInt("unlockedAll", 0);
        _freeModeVideo = PlayerPrefs.GetInt("freeMode", 0);
        // AdsRemoved is stored under the "freeModeVideo" key; FreeModeVideo has a key of its own.
        _adsRemoved = PlayerPrefs.GetInt("freeModeVideo", 0);


    }
    void Save()
    {
        PlayerPrefs.SetInt("level", _levelSelected);
        PlayerPrefs.SetInt("levelUnlock", _levelUnlock);
        PlayerPrefs.SetInt("score", _score);
        PlayerPrefs.SetInt("rateUs", _rateUs);
        PlayerPrefs.SetInt("control", _control);
        PlayerPrefs.SetInt("coins", _coins);
        PlayerPrefs.SetString("unlockedItems", _unlockedItems);
        PlayerPrefs.SetInt("itemselected", _itemselected);
        PlayerPrefs.SetInt("unlockedAll", _unlockedAll);
        PlayerPrefs.SetInt("freeMode", _freeModeVideo);
        PlayerPrefs.SetInt("freeModeVideo", _adsRemoved);
        // Every setter call rewrites all eleven keys and flushes them to disk.
        PlayerPrefs.Save();
    }
    public void Reset()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        // Reloading after the wipe puts every field back to its Load default, e.g. Level 1 and
        // Coins 0.
        Load();
    }

    public bool CheckInternetConnectivity()
    {
        // Reports only whether a network is reachable, not whether a connection actually works.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// One-based level to play; the level scene uses Level - 1 as its array index.
    /// </summary>
    public int Level
    {
        get
        {
            return _levelSelected;
        }
        set
        {
            _levelSelected = value;

            Save();
        }
    }

    public int AdsRemoved
    {
        get
        {
            return _adsRemoved;
        }
        set
        {
            _adsRemoved = value;
            Save();
        }
    }

    public int Coins
    {
        get
        {
            return _coins;
        }
        set
        {
            _coins = value;
            Save();
        }
    }

    public int UnlockedAll
    {
        get
        {
            return _unlockedAll;
        }
        set
        {
            _unlockedAll = value;
            Save();
        }
    }

    public int FreeModeVideo
    {
        get
        {
            return _freeModeVideo;
        }
        set
        {
            _freeModeVideo = value;
            Save();
        }
    }

   

    /// <summary>
    /// Count of unlocked levels; the default of 1 leaves only the first level open.
    /// </summary>
    public int LevelUnlock
    {
        get
        {
            return _levelUnlock;
        }
        set
        {
            _levelUnlock = value;

            Save();
        }
    }

    public string UnlockedItems
    {
        get
        {
            return _unlockedItems;
        }
        set
        {
            _unlockedItems = value;

            Save();
        }
    }


    public int Itemselected
    {
        get
        {
            return _itemselected;
        }
        set
        {
            _itemselected = value;
            Save();
        }
    }
    public int Score
    {
        get
        {
            return _score;
        }
        set
        {
            _score = value;
            Save();
        }
    }

   public int RateUs
    {
        get
        {
            return _rateUs;
        }
        set
        {
            _rateUs = value;
            Save();
        }
    }
    public int Control
    {
        get
        {
            return _control;
        }
        set
        {
            _control = value;
            Save();
        }
    }

}
