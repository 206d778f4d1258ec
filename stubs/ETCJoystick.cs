// Small replacement for the ETC joystick, which no registry serves: written from PlayerControl's calls.
// The host sets the stick's axis; while the joystick is enabled and pushed, onMove fires each frame.
using UnityEngine;
using UnityEngine.Events;

public class ETCJoystick : MonoBehaviour
{
    public UnityEvent<Vector2> onMove = new UnityEvent<Vector2>();

    /// <summary> Where the stick is pushed; zero when it is let go. </summary>
    public Vector2 axis;

    private void Update()
    {
        if (axis.x != 0 || axis.y != 0) onMove.Invoke(axis);
    }
}

public static class ETCInput
{
    /// <summary> The joystick on the object of that name, or null. </summary>
    public static ETCJoystick GetControlJoystick(string name) => Host.Objects.Find(o => o.name == name)?.GetComponent<ETCJoystick>();
}
