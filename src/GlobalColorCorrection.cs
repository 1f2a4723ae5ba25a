/*
 * Pushes three colour adjustments into global shader floats every frame, in edit mode too, so any
 * shader reading those globals sees them. Disabling writes zero to all three.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GlobalColorCorrection : MonoBehaviour
{
    [Header("Color Settings")]
    [Range(-1.0f, 1.0f)]
    public float brightness = 0.0f;
    [Range(-1.0f, 1.0f)]
    public float contrast = 0.0f;
    [Range(-1.0f, 1.0f)]
    public float saturation = 0.0f;


    // Update is called once per frame
    void Update()
    {
        Shader.SetGlobalFloat("_GlobalBrightness", brightness);
        Shader.SetGlobalFloat("_GlobalContrast", contrast);
        Shader.SetGlobalFloat("_GlobalSaturation", saturation);
    }

    private void OnDisable()
    {
        Shader.SetGlobalFloat("_GlobalBrightness", 0.0f);
        Shader.SetGlobalFloat("_GlobalContrast", 0.0f);
        Shader.SetGlobalFloat("_GlobalSaturation", 0.0f);
    }
}
