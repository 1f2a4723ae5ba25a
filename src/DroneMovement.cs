using UnityEngine;

/// <summary>
/// Flies a drone from the control feeds its window sets: forward/back, climb/descend and turning.
/// </summary>
public class DroneMovement : MonoBehaviour
{
    // Each feed is a held amount from 0 to 1 (Drone clamps the stick, the buttons send 0 or
    // m_VerticalMovementAmount). Feeds keep their value until set again; they are not reset per
    // frame.
    public float customFeed_forward;
    public float customFeed_backward;
    public float customFeed_upward;
    public float customFeed_downward;
    public float customFeed_rotateLeft;
    public float customFeed_rotateRight;

    [SerializeField] private float m_MoveSpeed = 5f;     // units per second along forward
    [SerializeField] private float m_ClimbSpeed = 2f;    // units per second up or down
    [SerializeField] private float m_TurnSpeed = 90f;    // degrees per second

    private void Update()
    {
        float _dt = Time.deltaTime;

        Vector3 _move = transform.forward * ((customFeed_forward - customFeed_backward) * m_MoveSpeed * _dt);
        _move += Vector3.up * ((customFeed_upward - customFeed_downward) * m_ClimbSpeed * _dt);
        transform.position += _move;

        // Turns around the world up axis, so any tilt of the drone is kept.
        float _angle = (customFeed_rotateRight - customFeed_rotateLeft) * m_TurnSpeed * _dt;
        if (_angle != 0f)
        {
            transform.rotation = Quaternion.Euler(new Vector3(0f, _angle, 0f)) * transform.rotation;
        }
    }
}
