/*
 * Drives an enemy that waits until the player is within distanceValue, then repeatedly waits,
 * faces the player, fires a projectile and chases with the NavMeshAgent. AICommaand handles one
 * step of the idle/fire state machine held in currentState and restarts itself, so the loop keeps
 * running. The walk or attack animation depends on the agent's stoppingDistance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class AICont : MonoBehaviour {
    public enum EnemyState {
        idle,
        fire
    }
    public Transform player;
    public GameObject bilt_emit;
    public GameObject particleEnmey;
    public GameObject bilts;
    public float fore;
    public float range = 20f;
    public float PlayerdamageValue = 20f;
    private Vector3 startPosition;
    public Animator anim;
    public float butlerRotat;
    public float distanceValue;
    public float effectDisplayTime = 0.001f;
    public float ShootDelayTime = 1.5f;
    public bool shoot;
    public Ray ShootRay;
    public LayerMask shootableMask;
    public ParticleSystem gunParticle;
    private UnityEngine.AI.NavMeshAgent agent;
    private Vector3 target;
    public bool Iswalking;
    public EnemyState currentState;
    /// <summary>
    /// The coroutine starts before agent is read, but every path in it yields before touching
    /// agent, so agent is set in time.
    /// </summary>
    void Start() {
        startPosition = transform.position;
        anim = GetComponent<Animator>();
        StartCoroutine (AICommaand());
        target = transform.position;
        agent = GetComponent<UnityEngine.AI.NavMeshAgent> ();
    }
    public IEnumerator AICommaand() {
        switch(currentState) {
        case EnemyState.idle:
            // Only this transition checks that the player is active; the fire state keeps going
            // while the player is in range.
            if(player.gameObject.activeSelf && GetPlayerDistnce() <= distanceValue) {
                currentState = EnemyState.fire;
            }
            break;
        case EnemyState.fire:
            if(GetPlayerDistnce() <= distanceValue) {
                yield return new WaitForSeconds(ShootDelayTime);
                if(agent) {
                    // Within stoppingDistance the enemy attacks, otherwise it walks; with
                    // distanceValue 10 and stoppingDistance 3, a player 5 away gets walk plus a
                    // shot, and 2 away gets attack plus a shot.
                    if(GetPlayerDistnce() <= agent.stoppingDistance) {
                        //攻撃範囲や離した時の行動
                        if(anim) {
                            anim.SetBool("walk", false);
                            anim.SetBool("Attack", true);
                        }
                    } else {
                        //移動範囲内で起こす行動
                        if(anim) {
                            anim.SetBool("walk", true);
                            anim.SetBool("Attack", false);
                        }
                    }
                }
                EnemyLookAtPlayer();
                EnemyShoot();
                if(agent) {
                    agent.destination = player.position;
                }
                yield return new WaitForSeconds(effectDisplayTime);
            } else if(GetPlayerDistnce()>= distanceValue) {
                currentState = EnemyState.idle;
                if(anim) {
                    anim.SetBool("walk", true);
                }
            }
            break;
        }
        // Yields one frame before the next pass, so the state machine never loops within a single
        // frame.
        yield return null;
        StopCoroutine(AICommaand());
        if(currentState == EnemyState.idle || currentState == EnemyState.fire) {
            StartCoroutine (AICommaand());
        }
    }
    float GetPlayerDistnce() {
        return Vector3.Distance(transform.position, player.transform.position);
    }
    void EnemyLookAtPlayer() {
        Vector3 toDir = (player.position - transform.position).normalized;
        Quaternion q = Quaternion.LookRotation(toDir);
        transform.rotation = q;
    }
    public void EnemyShoot() {
        GameObject weapon = Instantiate(bilts, bilt_emit.transform.position, bilt_emit.transform.rotation);
        // Tilts the projectile by butlerRotat degrees, while the force below pushes along the
        // enemy's forward, not the projectile's.
        weapon.transform.Rotate (Vector3.left * butlerRotat);
        Rigidbody r = weapon.GetComponent<Rigidbody>();
        r.AddForce(transform.forward * fore);
        Destroy(weapon, 7f);
    }
    int RandomImage() {
        // The integer upper bound is exclusive, so value is 0, 1 or 2.
        int value = Random.Range(0, 3);
        Debug.Log("value" + value);
        return value;
    }
}
