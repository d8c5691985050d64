using System.Collections;
using UnityEngine;

/// <summary>
/// Auto-aim, added with a trigger sphere to the player's child. While an enemy is inside the
/// sphere's radius this object faces it and the player keeps firing, one shot at a time.
/// </summary>
public class LookAtEnemy : MonoBehaviour
{
    Transform target;
    bool isFiring;

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Enemy") && !InRange())
        {
            target = other.transform;
        }
    }

    void Update()
    {
        if (!InRange())
        {
            return;
        }

        transform.LookAt(target);
        if (!isFiring && bulletScript.instance)
        {
            StartCoroutine(Fire());
        }
    }

    bool InRange()
    {
        return target && target.gameObject.activeInHierarchy
            && Vector3.Distance(transform.position, target.position) <= GetComponent<SphereCollider>().radius;
    }

    IEnumerator Fire()
    {
        isFiring = true;
        yield return StartCoroutine(bulletScript.instance.PlayerHit());
        isFiring = false;
    }
}
