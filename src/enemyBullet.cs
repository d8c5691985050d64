/*
 * Bullet that is destroyed when it hits a building, or a Player with PlayerHealth, which takes
 * damage at the player's position.
 */
using UnityEngine;

public class enemyBullet : MonoBehaviour
{
    public void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Player" && other.gameObject.GetComponent<PlayerHealth>())
        {
            other.gameObject.GetComponent<PlayerHealth>().TakeDamage(other.transform.position);
            Destroy(gameObject);

        }

        if (other.gameObject.tag == "building")
        {
            Destroy(gameObject);
        }
    }
}
