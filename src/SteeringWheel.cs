using UnityEngine;

/// <summary>
/// On-screen steering wheel. A drag turns it up to maximumSteeringAngle either way, and releasing
/// it lets it go back to the middle.
/// </summary>
public class SteeringWheel : MonoBehaviour
{
    public float maximumSteeringAngle = 200f;

    float wheel_angle;

    public void Drag(float angle)
    {
        wheel_angle = Mathf.Clamp(angle, -maximumSteeringAngle, maximumSteeringAngle);
    }

    public void Release()
    {
        wheel_angle = 0f;
    }

    /// <summary>
    /// The wheel's angle over its largest angle, in -1..1.
    /// </summary>
    public float GetClampedValue()
    {
        return wheel_angle / maximumSteeringAngle;
    }
}
