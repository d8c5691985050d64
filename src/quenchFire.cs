/*
 * Puts out fires touched by this trigger: each collider tagged fireoff is deactivated four seconds
 * after contact. After the second one, the player's water rifle animation stops, waterTang is
 * detached and given physics, and signPart appears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class quenchFire : MonoBehaviour
{

    public GameObject waterTang;
    public GameObject signPart;
    float part;
    GameObject others;

    void Start()
    {
        part = 0;
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("fireoff"))
        {
            others = other.gameObject;
            StartCoroutine(particleOff(others));
        }
    }




    IEnumerator particleOff(GameObject others)
    {
        print("indide co");
        
        yield return new WaitForSeconds(4f);
        print("indide inner");
        // A fire reached again before it went out is counted once.
        if (!others.activeSelf)
        {
            yield break;
        }
        part++;
        others.SetActive(false);
        others = null;
        // The exact comparison makes this run once, at the second fire; later fires only increment
        // part.
        if (part == 2)
        {
            levelManager.instance.Players.GetComponent<Animator>().SetBool("waterrifle", false);
            waterTang.AddComponent<Rigidbody>();
            waterTang.AddComponent<BoxCollider>();
            waterTang.transform.parent = null;
            signPart.SetActive(true);
        }




    }
    
}
