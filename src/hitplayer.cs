/*
 * Trigger that, on touching a Player-tagged object with PlayerHealth, calls TakeDamage with that
 * object's position, then moves its HitParticle there and shows it.
 */
using UnityEngine;

public class hitplayer : MonoBehaviour
{
    GameObject temp;

    public void OnTriggerEnter(Collider other)
    {
       
        if (other.gameObject.tag == "Player")
        {
            temp = other.gameObject;
            if (temp.gameObject.GetComponent<PlayerHealth>())
            {
                temp.gameObject.GetComponent<PlayerHealth>().TakeDamage(other.transform.position);

              temp.gameObject.GetComponent<PlayerHealth>().HitParticle.SetActive(true);
                temp.gameObject.GetComponent<PlayerHealth>().HitParticle.transform.position = other.transform.position;
            }
        }
    }
}
