/*
 * On enable, sets a material override tag on this renderer's own material instance.
 */
using UnityEngine;

public class MaterialOverrideTag : MonoBehaviour
{
    public string tag = "CompositeType";
    public string value = string.Empty;

    void OnEnable()
    {
        Renderer r = GetComponent<Renderer>();
        r.material.SetOverrideTag(tag, value);
    }
}
