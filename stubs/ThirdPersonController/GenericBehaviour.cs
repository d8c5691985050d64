// Stand-in for the third-person controller package: the base of the player's behaviours, which
// finds the behaviour manager on its own object.
using UnityEngine;

public abstract class GenericBehaviour : MonoBehaviour
{
    protected BasicBehaviour behaviourManager;
    protected int behaviourCode;

    public int BehaviourCode { get { return behaviourCode; } }

    void Awake()
    {
        behaviourManager = GetComponent<BasicBehaviour>();
        behaviourCode = GetType().GetHashCode();
    }

    public virtual void LocalFixedUpdate() { }

    public virtual void OnOverride() { }
}
