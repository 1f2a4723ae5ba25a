/*
 * While enabled, the camera on this object renders with the assigned shader, matching subshaders
 * by their RenderType tag; disabling restores normal rendering.
 */
using UnityEngine;

public class CameraReplacement : MonoBehaviour
{
    public Shader shader;

    void OnEnable()
    {
        Camera cam = GetComponent<Camera>();
        if (cam && shader)
        {
            cam.SetReplacementShader(shader, "RenderType");
        }
    }

    void OnDisable()
    {
        Camera cam = GetComponent<Camera>();
        if (cam)
        {
            cam.SetReplacementShader(null, "RenderType");
        }
    }
}
