/*
 * Scrolls each named texture by its speed every frame. The remainder keeps offsets between -1 and
 * 1. With UseSharedMaterial, it writes offsets into the shared material. Otherwise it writes
 * tiling and offset into the renderer's property block, leaving materials untouched.
 */
using UnityEngine;

public class ScrollTexture : MonoBehaviour
{
    public string[] TextureNames;
    public Vector2[] ScrollSpeed;
    public bool UseSharedMaterial;
    public bool EditMode;

    private Vector2[] offset;
    private Material material;

    void Start()
    {
        // One offset per texture name, all starting at zero.
        offset = new Vector2[TextureNames.Length];

        if (UseSharedMaterial)
            material = GetComponent<Renderer>().sharedMaterial;
    }
    
    void LateUpdate()
    {
        for (int i = 0; i < TextureNames.Length; i++)
        {
            if (i < ScrollSpeed.Length)
            {
                offset[i].x = (offset[i].x + ScrollSpeed[i].x * Time.deltaTime) % 1;
                offset[i].y = (offset[i].y + ScrollSpeed[i].y * Time.deltaTime) % 1;
            }
            else
            {
                // Names beyond the speed list reuse the last speed.
                offset[i].x = (offset[i].x + ScrollSpeed[ScrollSpeed.Length - 1].x * Time.deltaTime) % 1;
                offset[i].y = (offset[i].y + ScrollSpeed[ScrollSpeed.Length - 1].y * Time.deltaTime) % 1;
            }

            // If the shared material is missing, the property-block path is used even with
            // UseSharedMaterial set.
            if (material && UseSharedMaterial)
            {
                material.SetTextureOffset(TextureNames[i], offset[i]);
            }
            else
            {
                var renderer = GetComponent<Renderer>();
                MaterialPropertyBlock properties = new MaterialPropertyBlock();
                renderer.GetPropertyBlock(properties);
                Vector4 texSt = Vector4.zero;
                Vector2 texScale = renderer.sharedMaterial.GetTextureScale(TextureNames[i]);
                texSt.x = texScale.x;
                texSt.y = texScale.y;
                texSt.z = offset[i].x;
                texSt.w = offset[i].y;
                // The NAME_ST vector holds tiling in x and y and offset in z and w, so the
                // material's own tiling is kept.
                properties.SetVector(TextureNames[i] + "_ST", texSt);
                renderer.SetPropertyBlock(properties);
            }
        }
    }

}
