/*
 * Bullet that destroys itself on hitting anything tagged Enemy, building or road. On an Enemy it
 * first deals 20 damage at the first contact point, but only if EnemyHealth is present. Collisions
 * with any other tag leave the bullet untouched.
 */
using UnityEngine;

public class heroBullet : MonoBehaviour
{
	// Start is called before the first frame update
	void Start()
    {
        
    }
    public void OnCollisionEnter(Collision other)
	{
	

            if (other.gameObject.tag == "Enemy")
            {
                // The damage is placed at the position of contacts[0].
                ContactPoint contact = other.contacts[0];
                Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
                Vector3 pos = contact.point;

                if (other.gameObject.GetComponent<EnemyHealth>())
                {
                    other.gameObject.GetComponent<EnemyHealth>().EnemyDamageValue(pos, 20);
                }

                Destroy(gameObject);
            }
      

        if (other.gameObject.tag == "building")
        {
            ContactPoint contact = other.contacts[0];
            Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
            Vector3 pos = contact.point;
            Destroy(gameObject);
        }

       

        if (other.gameObject.tag == "road")
        {
            ContactPoint contact = other.contacts[0];
            Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
            Vector3 pos = contact.point;
            Destroy(gameObject);
        }
    }
}
