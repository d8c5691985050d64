/*
 * Trigger hitbox that damages what it touches. Enemy-tagged objects take 20 and Heli-tagged
 * objects take 100 through their EnemyHealth. In both cases that component's hitPark effect is
 * switched on and moved to the struck object's position.
 */
using UnityEngine;

public class HitPoint : MonoBehaviour
{
    GameObject temp;

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Enemy")
        {
            temp = other.gameObject;
            // An object with a matching tag but no EnemyHealth is ignored.
            if (temp.gameObject.GetComponent<EnemyHealth>())
            {
                temp.gameObject.GetComponent<EnemyHealth>().EnemyDamageValue(other.transform.position,20);
                temp.gameObject.GetComponent<EnemyHealth>().hitPark.SetActive(true);
                temp.gameObject.GetComponent<EnemyHealth>().hitPark.transform.position = other.transform.position;
                temp = null;
            }
        }

        if (other.gameObject.tag == "Heli")
        {
            temp = other.gameObject;
            if (temp.gameObject.GetComponent<EnemyHealth>())
            {
                temp.gameObject.GetComponent<EnemyHealth>().EnemyDamageValue(other.transform.position, 100);
                temp.gameObject.GetComponent<EnemyHealth>().hitPark.SetActive(true);
                temp.gameObject.GetComponent<EnemyHealth>().hitPark.transform.position = other.transform.position;
                temp = null;
            }
        }

    }
}
