/*
 * Tracks an enemy's health. When a hit brings it to zero, it pays coins, counts the kill and
 * schedules cleanup. When the last enemy falls, it changes the player and level UI by level
 * number. Delays run through Invoke on this object, which is destroyed after six seconds, so every
 * delay here is shorter than that.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
    //Vars
    public float MaxHealth=100;
    public float damegeValue = 20;
    private float TotalHealth;
    public float distoryTime = 1.5f;
    Animator anim;
    /// <summary>
    /// Coins added to Preferences when this enemy dies.
    /// </summary>
    int coinAmount = 10;
    public bool isBuilding;
   public GameObject hitPark;
    private bool isCalled;
    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
        TotalHealth = MaxHealth;
    }

    public void EnemyDamageValue(Vector3 hitPoint, float damage = 20)
    {
        // Health at or below zero means the enemy is already dead, so further hits cannot pay
        // coins or raise the kill count twice.
        if (MaxHealth<=0)
        {
            return;
        }

        // MaxHealth itself counts down. With the default 100 and the default 20 damage, the fifth
        // hit brings it to 0.
        MaxHealth -= damage;
        if (MaxHealth<=0)
        {
            Preferences.Instance.Coins = Preferences.Instance.Coins + coinAmount;
            // Disabling the collider stops further trigger hits on this enemy.
            gameObject.GetComponent<BoxCollider>().enabled = false;
            GameManagers.Instance.enemyDie++;
            Destroy(GetComponent<AICont>());
            Invoke("OffPart", 3);
            if (!isCalled)
            {
                isCalled = true;
            }
            if (anim)
            {
                anim.SetTrigger("call");
            }
            Invoke("EnenemyFals", 6);
            // The level-end step runs only when this kill makes the count equal the total and the
            // player has a particle object at the current level index.
            if (GameManagers.Instance.enemyDie == GameManagers.Instance.TotalEnemy&& FindObjectOfType<PlayerHealth>()._particle[Preferences.Instance.Level])
            {
                // These levels take the gun away from the player, show the stick hint for three
                // seconds and turn on the level particle.
                if (Preferences.Instance.Level == 2 || Preferences.Instance.Level == 6 ||Preferences.Instance.Level==9 || Preferences.Instance.Level ==10)
                {
                    levelManager.instance.Players.GetComponent<Animator>().SetBool("rifle", false);
                   
                    Destroy(levelManager.instance.Players.GetComponent<LookAtEnemy>());
                    if (levelManager.instance.Guns[PlayerPrefs.GetInt("Gun")])
                    {
                        levelManager.instance.Guns[PlayerPrefs.GetInt("Gun")].transform.parent = null;
                        levelManager.instance.Guns[PlayerPrefs.GetInt("Gun")].AddComponent<Rigidbody>();
                        Destroy(levelManager.instance.Guns[PlayerPrefs.GetInt("Gun")],2f);
                    }
                    levelManager.instance.stickHint.SetActive(true);
                    Destroy(levelManager.instance.Players.transform.GetChild(0).GetComponent<SphereCollider>());
                    Destroy(levelManager.instance.Players.transform.GetChild(0).GetComponent<LookAtEnemy>());
                    levelManager.instance.Players.transform.GetChild(0).localRotation = Quaternion.Euler(0, 0, 0);
                    Invoke("hint", 3);
                   
                    FindObjectOfType<PlayerHealth>()._particle[Preferences.Instance.Level].SetActive(true);
                }
                // These levels hide the canvas and show the completion screen five seconds later,
                // before the six-second destroy removes this object.
                if (Preferences.Instance.Level == 4 || Preferences.Instance.Level == 5 || Preferences.Instance.Level == 8 || Preferences.Instance.Level == 11)
                {
                    Destroy(levelManager.instance.Players.transform.GetChild(0).GetComponent<LookAtEnemy>());
                    levelManager.instance.CFCanvas.SetActive(false);
                    Invoke("OnComp", 5);
                }
            }
        }

    }
    void OffPart()
    {
        hitPark.SetActive(false);
    }

    void hint()
    {
        levelManager.instance.stickHint.SetActive(false);
        CancelInvoke("hint");
    }

   
    void EnenemyFals()
    {
        Destroy(gameObject);
        CancelInvoke("EnenemyFals");
    }
    void OnComp()
    {
        levelManager.instance.levelComp.SetActive(true);
        levelManager.instance._scoreCoin.text = Preferences.Instance.Coins.ToString();
        CancelInvoke("OnComp");
    }
}
