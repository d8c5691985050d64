/*
 * Passes trigger contacts with Enemy-tagged objects to their EnemyHealth with the default damage.
 * It then plays the hit animation and moves the enemy's hit effect to the enemy's position.
 */
using UnityEngine;

public class EnemyHit : MonoBehaviour
{
    private GameObject temp;
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Enemy")
        {
            temp = other.gameObject;
            // Tagged objects without EnemyHealth are ignored.
            if (temp.gameObject.GetComponent<EnemyHealth>())
            {

                temp.gameObject.GetComponent<EnemyHealth>().EnemyDamageValue(other.transform.position);
                temp.gameObject.GetComponent<EnemyHealth>().hitPark.SetActive(true);
                temp.gameObject.GetComponent<EnemyHealth>().GetComponent<Animator>().SetTrigger("ribhit");
                temp.gameObject.GetComponent<EnemyHealth>().hitPark.transform.position = other.transform.position;
                temp = null;
            }
        }
    }
}
