/*
 * A one-shot trigger: when the player touches it, it sets an animator flag on the player for
 * levels 3 and 4, shows extuisgPoint and deactivates itself so it cannot fire again.
 */
using UnityEngine;

public class extuisgScript : MonoBehaviour
{
    public GameObject extuisgPoint;

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (Preferences.Instance.Level == 3)
            {
                levelManager.instance.Players.GetComponent<Animator>().SetBool("waterrifle", true);
            }
            if (Preferences.Instance.Level == 4)
            {
                levelManager.instance.Players.GetComponent<Animator>().SetBool("hit", true);
            }
            extuisgPoint.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}
