using UnityEngine;

/// <summary>
/// Turns its object toward Target each frame.
/// </summary>
public class LookAtTargetController : MonoBehaviour
{
    public Transform Target;

    void Update ()
    {
        transform.LookAt(Target);
    }
}
