/*
 * Pan-and-tilt camera that renders into its own 384 by 256 texture; its camera is switched on only
 * while BeingViewed is set. Zooming moves the field of view between minZoom and maxZoom and slows
 * rotation. Rotation is applied to a parent transform, and any axis that would pass its limit
 * keeps its old angle.
 */
using UnityEngine;

public class SecurityCamera : AccessPoint
{
    public Transform CamParentT;
    public float RotationSpeed = 5f;
    
    public Vector3 maxAngle;

    public float minZoom = 60f;
    public float maxZoom = 30f;
    private float zoomRange;
    public float ZoomSpeedDecrease = 1f;
    public Camera CameraRef;

    public RenderTexture _camTexture;

    public bool BeingViewed = false;

    void OnEnable()
    {
        ObjectType = DeviceType.Camera;
    }
    public override void Awake()
    {
        base.Awake();
        // With the defaults 60 and 30 the range is -30, so a higher percentage narrows the view.
        zoomRange = maxZoom - minZoom;
        GenCamRenderTarget();
    }

    public void GenCamRenderTarget()
    {
        _camTexture = new RenderTexture(384, 256, 24, RenderTextureFormat.ARGB32);
        CameraRef.depthTextureMode = DepthTextureMode.None;
        CameraRef.targetTexture = _camTexture;
        CameraRef.enabled = false;
    }

    // Input = 0-1
    public void ZoomCamera(float percentage)
    {
        // A percentage of 1 gives a field of view of 30 and rotation at 0.2 speed; 0 gives 60 and
        // full speed.
        ZoomSpeedDecrease = 1 - 0.8f * percentage;
        
        float deltaAdd = zoomRange * percentage;
        CameraRef.fieldOfView = minZoom + deltaAdd;
    }

    public void RotateCamera(Vector3 deltaRot)
    {
        Vector3 backupAngle = CamParentT.localEulerAngles;

        // Input x turns about local Y and input y turns about local Z.
        Vector3 deltaRotation = new Vector3(0, deltaRot.x, deltaRot.y);
        Vector3 r = deltaRotation * RotationSpeed;
        r = r * Time.deltaTime * ZoomSpeedDecrease;

        Vector3 rotVal = CamParentT.localEulerAngles + r;

        // The Z angle is checked against maxAngle.x and the Y angle against maxAngle.y.
        if (!checkBounds(rotVal.z, maxAngle.x))
            rotVal = new Vector3(rotVal.x, rotVal.y, backupAngle.z);
        if (!checkBounds(rotVal.y, maxAngle.y))
            rotVal = new Vector3(rotVal.x, backupAngle.y, rotVal.z);


        CamParentT.transform.localEulerAngles = rotVal;
    }

    bool withinBounds(Vector3 suggestedAngle)
    {
        bool zCheck = checkBounds(suggestedAngle.x, maxAngle.x);
        bool yCheck = checkBounds(suggestedAngle.y, maxAngle.y);
        return zCheck && yCheck;
    }
    bool checkBounds(float inputAngle, float bounds)
    {
        float angle = inputAngle;
        // Euler angles come in 0 to 360, so 350 becomes 10 and passes a limit of 20.
        if (angle > 180)
            angle = 360 - angle;
        return angle >= -bounds && angle <= bounds;
    }

    void Update()
    {
        CameraRef.enabled = BeingViewed;
    }

    void OnDestroy()
    {
        DestroyImmediate(_camTexture);
    }
}
