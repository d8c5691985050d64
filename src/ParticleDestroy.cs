/*
 * Damages objects tagged Enemy that carry EnemyHealth: a trigger overlap deals 100 at the enemy's
 * own position, while a physical collision deals 20 at the first contact point and destroys this
 * object.
 */
using UnityEngine;

public class ParticleDestroy : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Enemy")
        {
            if (other.gameObject.GetComponent<EnemyHealth>())
            {
                other.gameObject.GetComponent<EnemyHealth>().EnemyDamageValue(other.transform.position, 100);
            }
        }
    }
    public void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Enemy")
        {
            print("death");
            ContactPoint contact = other.contacts[0];
            Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
            Vector3 pos = contact.point;
            if (other.gameObject.GetComponent<EnemyHealth>())
            {
                other.gameObject.GetComponent<EnemyHealth>().EnemyDamageValue(pos, 20f);
            }
            // Collisions with non-enemy objects leave this object in place.
            Destroy(gameObject);
        }
    }
}
