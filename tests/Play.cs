using System.Linq;
using ControlFreak2;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// The game keeps static state (Preferences, PlayerPrefs, the instance fields), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the start's scenes on a fresh install and drives them as a player and the scene would.</summary>
static class Play
{
    public static void Menu()
    {
        Fresh();
        Load("MainMenu");
    }

    public static void Level(int level)
    {
        Fresh();
        Preferences.Instance.Level = level;
        Load("Level");
    }

    /// <summary>Loads a scene, keeping what is saved, and runs its first frame.</summary>
    public static void Load(string scene)
    {
        Engine.LoadScene(scene);
        Engine.Step();
    }

    static void Fresh()
    {
        Scenes.Register();
        Engine.Reset();
        Preferences.Instance.Reset();
        Billing.AnswerPaidForTest(false);
        LevelSelection.changeOccour = false;
        StoreHandler.get50Coin = false;
        GetSplashLink.mainServerUrl = null;
    }

    /// <summary>Level start and the objective: the play button shows 17 s in.</summary>
    public static void Story()
    {
        Wait(17);
        Tap(() => S<levelManager>().Story());
    }

    /// <summary>Opens the item panel as the menu does: into the store and back.</summary>
    public static ItemSelectionMain Items()
    {
        Tap(S<MainMenuScript>().StoreClick);
        Tap(S<MainMenuScript>().BackFromStore);
        return S<ItemSelectionMain>();
    }

    /// <summary>A tap on a button, then the frame it happens in.</summary>
    public static void Tap(System.Action handler)
    {
        handler();
        Engine.Step();
    }

    public static void Press(string button)
    {
        CF2Input.Press(button);
        Engine.Step();
    }

    public static void Touch(string a, string b) { Engine.Trigger(O(a), O(b)); }
    public static void Hit(string a, string b) { Engine.Hit(O(a), O(b)); }
    public static void Wait(float seconds) { Engine.Run(seconds); }
    public static GameObject O(string name) { return Engine.Find(name); }
    public static bool On(string name) { return O(name).activeInHierarchy; }
    public static string Text(string name) { return O(name).GetComponent<Text>().text; }
    public static float Fill(string name) { return O(name).GetComponent<Image>().fillAmount; }
    public static bool Anim(string name, string value) { return O(name).GetComponent<Animator>().GetBool(value); }
    public static bool Logged(string line) { return Engine.Log.Contains(line); }
    public static int Count(string name) { return Engine.Objects.Count(g => g.name == name); }

    /// <summary>The scene's script of that type, on an active object or not.</summary>
    public static T S<T>() where T : Component
    {
        return Engine.Objects.SelectMany(g => g.GetComponents<T>()).First();
    }
}
