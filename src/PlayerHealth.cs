/*
 * Lowers player health by damageValue per TakeDamage call, shows the ratio on the health bar, and
 * on death pauses the game and shows the fail screen with coins.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour
{
    public float MaxHealth = 100;
    public float damageValue = 10f;
    public Image playerhealthBAr;
    public GameObject levelFail;
    public GameObject[] _particle;
    public GameObject HitParticle;
    public float destroyTime=2f;
    public Text _score;

    private Animator anim;
    private float TotalHealth;

    void Start()
    {
        TotalHealth = MaxHealth;
        anim = GetComponent<Animator>();
    }
    public void TakeDamage(Vector3 hitpoint)
    {
        if (MaxHealth < 0)
        {
            return;
        }

        MaxHealth -= damageValue;
        playerhealthBAr.fillAmount = MaxHealth / TotalHealth;
        // Strictly below zero: with defaults the tenth hit leaves exactly 0, so the eleventh
        // triggers death.
        if (MaxHealth < 0)
        {
            Time.timeScale = 0;
            anim.SetTrigger("die");
            levelFail.SetActive(true);
            _score.text = Preferences.Instance.Coins.ToString();
        }
    }
}
