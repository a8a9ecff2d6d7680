using UnityEngine;

// A walker leg cube: where its leg starts and points, how far it reaches, and its state while walking.
internal sealed class CubeLeg : MonoBehaviour
{
    public float footOffsetToLegBase;
    public float validLegRadius;
    public float maxLegLength;
    /// <summary>
    /// Each leg gets its own data, movement and graphics objects when it is created.
    /// </summary>
    public LegData legData = new LegData();
    public LegMovement movement = new LegMovement();
    public LegGraphics legGraphics = new LegGraphics();

    public Vector3 position { get { return transform.position; } }
    public Vector3 forward { get { return transform.forward; } }
    /// <summary>
    /// This is the negated local up axis, so it turns with the cube rather than following world
    /// gravity.
    /// </summary>
    public Vector3 down { get { return -transform.up; } }
    /// <summary>
    /// Forces act at the leg cube's own position.
    /// </summary>
    public Vector3 forcePoint { get { return transform.position; } }
}

// A leg's state: its velocity, speed and last position, the ground point its foot steps to and where the foot is, and whether it
// stands on ground.
internal sealed class LegData
{
    public bool aflk;
    public Vector3 velocity;
    public float speed;
    public Vector3 lastPosition;
    public bool afls;
    public Vector3 footTarget;
    public Vector3 footPosition;
    public float afln;
    public bool grounded;

    public void SetGrounded(bool isGrounded)
    {
        grounded = isGrounded;
    }
}

internal sealed class LegMovement
{
    public float maxSpeed = 1f;

    public float GetMaxSpeed()
    {
        return maxSpeed;
    }
}

internal sealed class LegGraphics
{
    public bool yen;
    public bool yeo;
}
