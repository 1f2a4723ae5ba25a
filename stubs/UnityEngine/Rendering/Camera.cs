// Stand-in for UnityEngine.Camera: nothing is drawn; the settings are kept and WorldToScreenPoint projects with them.
using System;
using System.Linq;

namespace UnityEngine;

public class Camera : Behaviour
{
    /// <summary>Pixel size of the screen, used when the camera has no target texture; the host may set it.</summary>
    internal static int s_ScreenWidth = 1920, s_ScreenHeight = 1080;

    [SerializeField] internal float m_FieldOfView = 60f;
    [SerializeField] internal float m_OrthographicSize = 5f;
    [SerializeField] internal bool m_Orthographic;
    [SerializeField] internal RenderTexture m_TargetTexture;
    [SerializeField] internal DepthTextureMode m_DepthTextureMode;
    internal Shader m_ReplacementShader;
    internal string m_ReplacementTag;

    internal Camera() { }

    /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
    public static Camera main
    {
        get { return Engine.FindActive(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.CompareTag("MainCamera")); }
    }

    public DepthTextureMode depthTextureMode { internal get { return m_DepthTextureMode; } set { m_DepthTextureMode = value; } }
    public RenderTexture targetTexture { internal get { return m_TargetTexture; } set { m_TargetTexture = value; } }
    /// <summary>Vertical field of view in degrees.</summary>
    public float fieldOfView { internal get { return m_FieldOfView; } set { m_FieldOfView = value; } }
    /// <summary>Half the view's height in world units when orthographic.</summary>
    public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
    internal bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }

    /// <summary>A null shader turns replacement off.</summary>
    public void SetReplacementShader(Shader shader, string replacementTag)
    {
        m_ReplacementShader = shader;
        m_ReplacementTag = shader == null ? null : replacementTag;
    }

    internal int pixelWidth { get { return m_TargetTexture != null ? m_TargetTexture.width : s_ScreenWidth; } }
    internal int pixelHeight { get { return m_TargetTexture != null ? m_TargetTexture.height : s_ScreenHeight; } }

    /// <summary>Pixels from the bottom-left of the target; z is the distance along the camera's forward (+Z).</summary>
    public Vector3 WorldToScreenPoint(Vector3 position)
    {
        Transform t = transform;
        Vector3 p = Quaternion.Inverse(t.rotation) * (position - t.position);
        float w = pixelWidth, h = pixelHeight;
        float scale = m_Orthographic
            ? h * 0.5f / m_OrthographicSize
            : h * 0.5f / MathF.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad) / p.z;
        return new Vector3(p.x * scale + w * 0.5f, p.y * scale + h * 0.5f, p.z);
    }
}
