/*
 * Scrolls texture offsets through a MassPropertyBlock's per-group blocks. Each named texture gets
 * an offset that advances by its speed every frame, and that offset is written together with the
 * original material's tiling as the texture's _ST vector. The blocks are then applied at full
 * weight.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class MPBScrollTexture : MonoBehaviour
{
    public string[] textureNames;
    public Vector2[] scrollSpeeds;
    [SerializeField]
    MassPropertyBlock massPropertyBlock;

    Vector2[] scrollOffsets;

    void Awake()
    {
        scrollOffsets = new Vector2[textureNames.Length];
    }

    void LateUpdate()
    {
        for (int i = 0; i < textureNames.Length; i++)
        {
            // When there are fewer speeds than names, the last speed is reused: with three names
            // and two speeds, the third name gets the second speed.
            Vector2 speed = scrollSpeeds[Mathf.Min(scrollSpeeds.Length - 1, i)];
            Vector2 offset = scrollOffsets[i] + speed * Time.deltaTime;

            // The modulo keeps each offset inside (-1, 1), so 0.9 + 0.2 becomes 0.1.
            offset.x %= 1.0f;
            offset.y %= 1.0f;

            scrollOffsets[i] = offset;

            massPropertyBlock.materialGroups.ForEach(obj =>
            {
                Vector4 valueToSet = Vector4.zero;
                
                Vector2 tileScale = obj.originalMaterial.GetTextureScale(textureNames[i]);
                valueToSet.x = tileScale.x;
                valueToSet.y = tileScale.y;

                valueToSet.z = scrollOffsets[i].x;
                valueToSet.w = scrollOffsets[i].y;

                obj.propertyBlock.SetVector(textureNames[i] + "_ST", valueToSet);
            });
        }

        massPropertyBlock.ApplyPropertyBlocks(1.0f);
    }
}
