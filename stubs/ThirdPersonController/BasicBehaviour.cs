// Stand-in for the third-person controller package that FlyBehaviour extends: the player's
// behaviour manager. One behaviour is current at a time; flying registers over the default
// (walking, MoveBehaviour) and unregisters back to it. Its FixedUpdate runs the current one.
using System.Collections.Generic;
using ControlFreak2;
using UnityEngine;

public class BasicBehaviour : MonoBehaviour
{
    public Transform playerCamera;
    public float turnSmoothing = 0.06f;
    public string sprintButton = "Sprint";

    readonly List<GenericBehaviour> behaviours = new List<GenericBehaviour>();
    int defaultBehaviour;
    int currentBehaviour;
    Vector3 lastDirection;
    float h, v;

    public Rigidbody GetRigidBody { get { return GetComponent<Rigidbody>(); } }
    public Animator GetAnim { get { return GetComponent<Animator>(); } }
    public ThirdPersonOrbitCam GetCamScript { get { return playerCamera.GetComponent<ThirdPersonOrbitCam>(); } }
    public float GetH { get { return h; } }
    public float GetV { get { return v; } }
    public int GetDefaultBehaviour { get { return defaultBehaviour; } }

    void Update()
    {
        h = CF2Input.GetAxis("Horizontal");
        v = CF2Input.GetAxis("Vertical");
    }

    void FixedUpdate()
    {
        foreach (var behaviour in behaviours)
        {
            if (behaviour.isActiveAndEnabled && IsCurrentBehaviour(behaviour.BehaviourCode))
            {
                behaviour.LocalFixedUpdate();
            }
        }
    }

    public bool IsMoving() { return h != 0 || v != 0; }
    public bool IsSprinting() { return IsMoving() && CF2Input.GetButton(sprintButton); }
    public void SubscribeBehaviour(GenericBehaviour behaviour) { behaviours.Add(behaviour); }
    public bool IsCurrentBehaviour(int behaviourCode) { return currentBehaviour == behaviourCode; }

    public void RegisterDefaultBehaviour(int behaviourCode)
    {
        defaultBehaviour = behaviourCode;
        currentBehaviour = behaviourCode;
    }

    public void RegisterBehaviour(int behaviourCode)
    {
        if (currentBehaviour == defaultBehaviour)
        {
            currentBehaviour = behaviourCode;
        }
    }

    public void UnregisterBehaviour(int behaviourCode)
    {
        if (currentBehaviour == behaviourCode)
        {
            currentBehaviour = defaultBehaviour;
        }
    }

    // No behaviour in this game overrides another or locks one for a while.
    public bool IsOverriding() { return false; }
    public bool GetTempLockStatus(int behaviourCode) { return false; }
    public void UnlockTempBehaviour(int behaviourCode) { }

    public void SetLastDirection(Vector3 direction) { lastDirection = direction; }

    /// <summary>Turns the body, upright, a step towards the last direction it moved in.</summary>
    public void Repositioning()
    {
        lastDirection.y = 0;
        if (lastDirection != Vector3.zero)
        {
            var body = GetRigidBody;
            body.MoveRotation(Quaternion.Slerp(body.rotation, Quaternion.LookRotation(lastDirection), turnSmoothing));
        }
    }
}
