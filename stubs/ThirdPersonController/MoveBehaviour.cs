// Stand-in for the third-person controller package: the default behaviour, walking on the ground
// along the camera's view.
using UnityEngine;

public class MoveBehaviour : GenericBehaviour
{
    public float walkSpeed = 2f;
    public float sprintFactor = 2f;

    void Start()
    {
        behaviourManager.SubscribeBehaviour(this);
        behaviourManager.RegisterDefaultBehaviour(behaviourCode);
    }

    public override void LocalFixedUpdate()
    {
        Vector3 forward = behaviourManager.playerCamera.TransformDirection(Vector3.forward);
        forward.y = 0;
        forward = forward.normalized;
        Vector3 direction = forward * behaviourManager.GetV + new Vector3(forward.z, 0, -forward.x) * behaviourManager.GetH;
        behaviourManager.GetRigidBody.velocity = direction * walkSpeed * (behaviourManager.IsSprinting() ? sprintFactor : 1f);
        if (direction != Vector3.zero)
        {
            behaviourManager.SetLastDirection(direction);
        }
        behaviourManager.Repositioning();
    }
}
