using UnityEngine;

/// <summary>
/// Walks a passenger: moves it at the given velocity and turns it toward lookPos on the ground plane.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(Animator))]
public class ThirdPersonCharacter : MonoBehaviour
{
    public void Move(Vector3 move, bool crouch, bool jump, Vector3 lookPos)
    {
        transform.position += move * Time.deltaTime;
        lookPos.y = transform.position.y;
        if ((lookPos - transform.position).sqrMagnitude > 0.0001f)
        {
            transform.LookAt(lookPos);
        }
    }
}
