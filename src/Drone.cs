using UnityEngine;

/// <summary>
/// Remotely flown vehicle. Its camera draws into a texture and renders only while BeingViewed is
/// set.
/// </summary>
public class Drone : AccessPoint
{
    [SerializeField]
    Camera DroneCamera;
    [SerializeField]
    private float forwardSpeedMax;
    public int m_CamWidth = 500;
    public int m_CamHeight = 344;
    public RenderTexture _camTexture;
    public bool BeingViewed = false;

    public float m_VerticalMovementAmount = 1f;

    DroneMovement m_DroneMovement;
    float currentSpeed;
    Vector3 currentAngle;
    float heightTracker;

    /// <summary>
    /// Runs after Awake on an active object, so m_DroneMovement is set before any input arrives.
    /// </summary>
    void OnEnable()
    {
        ObjectType = DeviceType.Vehicle;
        m_DroneMovement = GetComponent<DroneMovement>();
    }
    public override void Awake()
    {
        base.Awake();
        GenCamRenderTarget();
    }

    public void GenCamRenderTarget()
    {
        // The texture is sized when created, so changing m_CamWidth or m_CamHeight later only
        // matters if this method runs again.
        _camTexture = new RenderTexture(m_CamWidth, m_CamHeight, 24, RenderTextureFormat.ARGB32);
        DroneCamera.depthTextureMode = DepthTextureMode.None;
        DroneCamera.targetTexture = _camTexture;
        DroneCamera.enabled = false;
    }
    
    
    public void SetForwardSpeed(float _speed)
    {
        // Splits the signed speed into two positive channels, for example -0.5 gives forward 0 and
        // backward 0.5.
        float absForward = _speed > 0f ? _speed : 0f;
        float absBack = _speed < 0f ? -_speed : 0f;

        m_DroneMovement.customFeed_forward = absForward;
        m_DroneMovement.customFeed_backward = absBack;
    }
    public void SetVerticalSpeed(float _normalisedHeight)
    {
        // The window's slider sends -0.5 to 0.5 (its middle is 0), mapped here to -1 to 1: within
        // 0.15 of the middle is a dead zone, above it climbs and below it goes down.
        float actualHeight = _normalisedHeight * 2f;

        // Halving makes the upward feed equal to the normalised input, for example 0.4 gives 0.8
        // and then 0.4.
        float absUp = actualHeight > 0.3f ? actualHeight * 0.5f : 0f;
        float absDown = actualHeight < -0.3f ? actualHeight * 0.5f : 0f;

        m_DroneMovement.customFeed_upward = Mathf.Abs(absUp);
        m_DroneMovement.customFeed_downward = Mathf.Abs(absDown);

        Debug.Log(string.Format("N: {0} A: {1}", _normalisedHeight, actualHeight));
    }

    public void SetUpward(bool _upward)
    {
        m_DroneMovement.customFeed_upward = _upward ? m_VerticalMovementAmount : 0f;
    }
    public void SetDownward(bool _downward)
    {
        m_DroneMovement.customFeed_downward = _downward ? m_VerticalMovementAmount : 0f;
    }
    public void SetAngles(Vector3 _angles)
    {
        // Y drives forward and back, and x drives turning. Each axis is clamped to -1 to 1 and
        // split into two positive feeds.
        currentAngle = _angles;

        // Forward & Backward
        float absForward = Mathf.Clamp01(_angles.y);
        float absBack = Mathf.Clamp(_angles.y, -1f, 0f);
        m_DroneMovement.customFeed_forward = Mathf.Abs(absForward);
        m_DroneMovement.customFeed_backward = Mathf.Abs(absBack);

        // Left & Right rotation
        float absLeft = Mathf.Clamp(_angles.x, -1f, 0f);
        float absRight = Mathf.Clamp01(_angles.x);
        m_DroneMovement.customFeed_rotateRight = Mathf.Abs(absRight);
        m_DroneMovement.customFeed_rotateLeft = Mathf.Abs(absLeft);
    }

    void Update()
    {
        // Turns rendering off when nobody is watching, to save the cost of drawing the view.
        DroneCamera.enabled = BeingViewed;
    }

    void OnDestroy()
    {
        // A render texture made in script is not freed with the drone.
        Destroy(_camTexture);
    }
}
