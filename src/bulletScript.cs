/*
 * Fires a projectile after a delay: PlayerHit waits shootEffect seconds, then PlayerShoot shows
 * shootpart for half a second, spawns bulet at bulet_emit's pose, pushes it forward with force
 * fore and destroys it after seven seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bulletScript : MonoBehaviour
{
    public static bulletScript instance;
    public GameObject bulet_emit;
    public GameObject bulet;
    public GameObject shootpart;
    public float fore;

     public float shootEffect = 1.5f;
     public float endShotEffect = .001f;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
    }


    public IEnumerator PlayerHit(){
		yield return new WaitForSeconds(shootEffect);
		PlayerShoot();
		yield return new WaitForSeconds(endShotEffect);
		yield return null;
		StopCoroutine("PlayerHit");
   }

    public void PlayerShoot(){
        shootpart.SetActive(true);
		// Invoke finds offShoot by name, so renaming it stops the hide.
		Invoke("offShoot",0.5f);
		GameObject bulit=Instantiate(bulet,bulet_emit.transform.position,bulet_emit.transform.rotation);
        bulit.GetComponent<Rigidbody>().AddForce(bulit.transform.forward*fore);
		Destroy(bulit,7f);
   }
    private void offShoot(){
        shootpart.SetActive(false);
    }
}
