/*
 * Blends material properties on a list of renderers by one weight, using a MaterialPropertyBlock
 * for each distinct shared material. InitializeMaterialGroups groups the targets by shared
 * material, clones that material when keywords, keyword properties or a queue are set, and
 * captures each blendable property's starting value from the renderer. Every frame,
 * UpdateMaterials writes values interpolated from those defaults toward the configured targets
 * into each group's block, and ApplyPropertyBlocks puts the group's material and block on its
 * renderers. A weight of zero or less clears the blocks and restores the original materials, as
 * OnDisable does.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using Object = UnityEngine.Object;

public class MassPropertyBlock : MonoBehaviour
{
    /// <summary>
    /// Each entry's value is what is reached at weight 1; the starting point is read from the
    /// renderer's material when its group is created.
    /// </summary>
    [Header("Blendable Properties")]
    public List<MaterialProperty> properties = new List<MaterialProperty>();
    [Header("Material Instance Properties")]
    public List<ShaderKeyword> keywords = new List<ShaderKeyword>();
    /// <summary>
    /// These are written straight onto the material clone once, when a group is created, and are
    /// never blended.
    /// </summary>
    public List<MaterialProperty> keywordProperties = new List<MaterialProperty>();
    /// <summary>
    /// A value of -1 leaves the render queue alone; any other value forces a material clone and
    /// sets its queue.
    /// </summary>
    public int queue = -1;
    /// <summary>
    /// InitializeMaterialGroups only adds groups, so a group stays here after its renderers leave
    /// the targets.
    /// </summary>
    public List<MaterialGroup> materialGroups = new List<MaterialGroup>();

    /// <summary>
    /// Null entries are removed in place during initialisation and on every apply.
    /// </summary>
    [SerializeField]
    List<Renderer> targetRenderers;

    [System.Serializable]
    public struct ShaderKeyword
    {
        [CommonKeywordList]
        public string keyword;
        /// <summary>
        /// False disables the keyword on the clone even when the source material had it on.
        /// </summary>
        public bool enable;

        public ShaderKeyword(string keyword, bool enable)
        {
            this.keyword = keyword;
            this.enable = enable;
        }
    }

    /// <summary>
    /// Holds the original shared material, the material renderers use while weighted (either a
    /// clone or the original itself), the defaults captured for blending, and the block written
    /// each frame.
    /// </summary>
    public class MaterialGroup
    {
        public Material originalMaterial;
        public Material material;
        /// <summary>
        /// Keys are MaterialPropertyDefinition objects. That class does not override equality, so
        /// lookups match by reference, and a definition swapped for a new object after the group
        /// exists finds no default.
        /// </summary>
        public Dictionary<MaterialPropertyDefinition, MaterialPropertyValue> defaultProperties;
        public MaterialPropertyBlock propertyBlock;

        public MaterialGroup(Material material, List<ShaderKeyword> keywords, List<MaterialProperty> keywordProperties, int queue)
        {

            originalMaterial = material;
            defaultProperties =
                new Dictionary<MaterialPropertyDefinition, MaterialPropertyValue>();
            propertyBlock = new MaterialPropertyBlock();

            // Create a material instance if any customization is required
            if ((keywords != null && keywords.Count > 0) ||
                (keywordProperties != null && keywordProperties.Count > 0) ||
                queue != -1)
            {
                // The clone carries the keywords, extra properties and queue, so the shared
                // material is not altered; OnDestroy releases the clone.
                this.material = new Material(material);
                this.material.name += " (MPB Instance)";

                keywords.ForEach(keyword =>
                {
                    if (keyword.enable)
                    {
                        this.material.EnableKeyword(keyword.keyword);
                    }
                    else
                    {
                        this.material.DisableKeyword(keyword.keyword);
                    }
                });

                keywordProperties.ForEach(prop =>
                {
                    SetMaterialProperty(this.material, prop.definition, prop.value);
                });

                if (queue != -1)
                {
                    this.material.renderQueue = queue;
                }
            }
            else
            {
                // Without customisation, material and originalMaterial are the same object, and
                // OnDestroy skips it.
                this.material = material;
            }
        }

        /// <summary>
        /// Matching either material lets a renderer that ApplyPropertyBlocks has already switched
        /// to the clone still map back to its group.
        /// </summary>
        public bool ControlsMaterial(Material mat)
        {
            return mat == material || mat == originalMaterial;
        }
    }

    [Serializable]
    public class MaterialProperty
    {
        public MaterialPropertyDefinition definition;
        public MaterialPropertyValue value;

        public MaterialProperty(MaterialPropertyDefinition definition, MaterialPropertyValue value)
        {
            this.definition = definition;
            this.value = value;
        }

        /// <summary>
        /// Shorthand for a Float property; SetupStandardFading passes blend-mode enum values
        /// through it as floats.
        /// </summary>
        public MaterialProperty(string name, float value)
        {
            this.definition = new MaterialPropertyDefinition();
            this.definition.propertyName = name;
            this.definition.type = MaterialPropertyType.Float;
            this.value = new MaterialPropertyValue(value);
        }
    }

    [Serializable]
    public class MaterialPropertyDefinition
    {
        public MaterialPropertyType type;

        [CommonPropertyNameList]
        public string propertyName = string.Empty;
    }

    /// <summary>
    /// Only the field named by type is meaningful; each constructor zeroes or nulls the others.
    /// </summary>
    [Serializable]
    public struct MaterialPropertyValue
    {
        /// <summary>
        /// Lerp branches on this type, while writes to a block or material branch on the
        /// definition's type and read the field that type names.
        /// </summary>
        public MaterialPropertyType type;
        public float floatValue;
        public Vector4 vectorValue;
        public Color colorValue;
        public Texture textureValue;

        public MaterialPropertyValue(float value)
        {
            this.type = MaterialPropertyType.Float;
            this.floatValue = value;
            this.vectorValue = new Vector4();
            this.colorValue = new Color();
            this.textureValue = null;
        }

        public MaterialPropertyValue(Vector4 value)
        {
            this.type = MaterialPropertyType.Vector4;
            this.vectorValue = value;
            this.floatValue = 0.0f;
            this.colorValue = new Color();
            this.textureValue = null;
        }

        /// <summary>
        /// With alpha true, the value is tagged Alpha, and Lerp then blends only its alpha channel.
        /// </summary>
        public MaterialPropertyValue(Color value, bool alpha = false)
        {
            if (!alpha)
            {
                this.type = MaterialPropertyType.Color;
            }
            else
            {
                this.type = MaterialPropertyType.Alpha;
            }
            this.colorValue = value;
            this.vectorValue = new Vector4();
            this.floatValue = 0.0f;
            this.textureValue = null;
        }

        public MaterialPropertyValue(Texture value)
        {
            this.type = MaterialPropertyType.Texture;
            this.textureValue = value;
            this.colorValue = new Color();
            this.vectorValue = new Vector4();
            this.floatValue = 0.0f;
        }
    }

    /// <summary>
    /// Zero or less means off: blocks are cleared and the originals restored. Values above 1
    /// extrapolate, because Lerp is unclamped.
    /// </summary>
    [SerializeField]
    [FormerlySerializedAs("weight")]
    float m_weight;
    public float weight {  get { return m_weight; } set { m_weight = value; } }

    /// <summary>
    /// Groups have to exist before the first update, because UpdateMaterials and
    /// ApplyPropertyBlocks only walk materialGroups.
    /// </summary>
    void OnEnable()
    {
        InitializeMaterialGroups();
        UpdateMaterials(weight);
        ApplyPropertyBlocks(weight);
    }

    /// <summary>
    /// Runs every frame, so a weight changed by a Timeline mixer or another script shows up without
    /// further calls.
    /// </summary>
    void Update()
    {
        UpdateMaterials(weight);
        ApplyPropertyBlocks(weight);
    }

    /// <summary>
    /// Weight 0 clears every block and puts the original materials back on the renderers.
    /// </summary>
    void OnDisable()
    {
        UpdateMaterials(0.0f);
        ApplyPropertyBlocks(0.0f);
    }

    /// <summary>
    /// The material instances made for the groups go with the component.
    /// </summary>
    void OnDestroy()
    {
        // Comparing against originalMaterial means only clones get destroyed, never the shared
        // material.
        materialGroups.ForEach(materialGroup =>
        {
            if (materialGroup.material != materialGroup.originalMaterial)
                Destroy(materialGroup.material);
        });
    }

    /// <summary>
    /// With add false the list is replaced outright; null clears it.
    /// </summary>
    public virtual void SetTargets(List<Renderer> targets, bool add = false)
    {
        if (!add)
        {
            targetRenderers = targets ?? new List<Renderer>();
        }
        else
        {
            if (targetRenderers == null)
            {
                targetRenderers = new List<Renderer>();
            }
            // With add true, a null targets list makes AddRange throw, and duplicate renderers are
            // not filtered.
            targetRenderers.AddRange(targets);
        }

        // Only renderers whose shared material has no group yet get a new group; existing groups
        // keep their captured defaults.
        InitializeMaterialGroups();
    }

    protected void InitializeMaterialGroups()
    {
        targetRenderers.RemoveAll(obj => obj == null);
        targetRenderers.ForEach(t =>
        {
            // Find matches either the clone or the original, so a renderer already swapped to a
            // clone is not given a second group.
            MaterialGroup group = materialGroups.Find(obj => obj.ControlsMaterial(t.sharedMaterial));
            if (group == null)
            {
                group = new MaterialGroup(t.sharedMaterial, keywords, keywordProperties, queue);
                properties.ForEach(p =>
                {
                    // Defaults are read once from the shared material of the first renderer that
                    // creates the group. A definition listed twice in properties makes
                    // Dictionary.Add throw.
                    group.defaultProperties.Add(p.definition, GetPropertyValueFromRenderer(t, p.definition));
                });
                materialGroups.Add(group);
            }
        });
    }

    protected void UpdateMaterials(float appliedWeight)
    {
        materialGroups.ForEach(materialGroup => 
        {
            MaterialPropertyBlock materialPropertyBlock =
                materialGroup.propertyBlock;
            // Example: a Float default of 0.2 with a target of 1.0 at weight 0.5 writes 0.6; at
            // weight 1.5 it writes 1.4.
            if (appliedWeight > 0.0f)
            {
                for (int i = 0; i < properties.Count; i++)
                {
                    // A property added to the list after its group was created has no captured
                    // source value, so it is skipped.
                    MaterialPropertyValue defaultValue;
                    if (!materialGroup.defaultProperties.TryGetValue(properties[i].definition, out defaultValue))
                        continue;
                    MaterialPropertyValue blendedValue =
                        Lerp(defaultValue, properties[i].value, appliedWeight);
                    SetPropertyBlockProperty(materialPropertyBlock,
                                             properties[i].definition,
                            blendedValue);
                }
            }
            else
            {
                // Clear empties the whole block, including values other scripts such as
                // MPBScrollTexture put there.
                materialPropertyBlock.Clear();
            }
        });
    }

    public void ApplyPropertyBlocks(float withWeight)
    {
        materialGroups.ForEach(materialGroup =>
        {
            var mpb = materialGroup.propertyBlock;
            // Nulls are removed inside the per-group loop, so destroyed renderers are dropped
            // before any renderer is touched.
            targetRenderers.RemoveAll(obj => obj == null);
            targetRenderers.ForEach(renderer =>
            {
                if (materialGroup.ControlsMaterial(renderer.sharedMaterial))
                {
                    // A weight above zero puts the group's material on the renderer, and zero or
                    // less restores the original. The block is assigned either way; after
                    // UpdateMaterials(0) it is empty.
                    renderer.sharedMaterial = withWeight > 0.0f ?
                        materialGroup.material : materialGroup.originalMaterial;
                    renderer.SetPropertyBlock(mpb);
                }
            });
        });
    }

    protected MaterialPropertyValue GetPropertyValueFromRenderer(
        Renderer rend, MaterialPropertyDefinition property)
    {
        Material mat = rend.sharedMaterial;
        // This is returned unchanged when the material lacks the property or its type matches no
        // case, so all its fields hold default values.
        MaterialPropertyValue value = new MaterialPropertyValue();

        if (mat.HasProperty(property.propertyName))
        {
            switch (property.type)
            {
                case MaterialPropertyType.Float:
                    {
                        return new MaterialPropertyValue(mat.GetFloat(property.propertyName));
                    }

                case MaterialPropertyType.Vector4:
                    {
                        return new MaterialPropertyValue(mat.GetVector(property.propertyName));
                    }

                case MaterialPropertyType.Color:
                    {
                        return new MaterialPropertyValue(mat.GetColor(property.propertyName));
                    }

                case MaterialPropertyType.Texture:
                    {
                        return new MaterialPropertyValue(mat.GetTexture(property.propertyName));
                    }

                case MaterialPropertyType.Alpha:
                    {
                        return new MaterialPropertyValue(mat.GetColor(property.propertyName), true);
                    }
            }
        }

        return value;
    }

    MaterialPropertyValue Lerp(MaterialPropertyValue a, MaterialPropertyValue b, float t)
    {
        // The branch follows a's type, which is the captured default's type.
        if (a.type == MaterialPropertyType.Float)
        {
            return new MaterialPropertyValue(
                Mathf.LerpUnclamped(a.floatValue, b.floatValue, t));
        }
        else if (a.type == MaterialPropertyType.Color)
        {
            return new MaterialPropertyValue(
                Color.LerpUnclamped(a.colorValue, b.colorValue, t));
        }
        else if (a.type == MaterialPropertyType.Vector4)
        {
            return new MaterialPropertyValue(
                Vector4.LerpUnclamped(a.vectorValue, b.vectorValue, t));
        }
        else if (a.type == MaterialPropertyType.Alpha)
        {
            // Only alpha moves and RGB stays a's: with a's alpha at 1, b's alpha at 0 and t at
            // 0.25, the result's alpha is 0.75.
            return new MaterialPropertyValue(
                Color.LerpUnclamped(a.colorValue,
                    new Color(a.colorValue.r, a.colorValue.g, a.colorValue.b, b.colorValue.a), t),
                    true);
        }

        // Textures and any other types cannot be interpolated, so they switch from a to b at t =
        // 0.5.
        return t < 0.5f ? a : b;
    }

    void SetPropertyBlockProperty(MaterialPropertyBlock mpb,
        MaterialPropertyDefinition definition, MaterialPropertyValue value)
    {
        switch (definition.type)
        {
            case MaterialPropertyType.Float:
                {
                    mpb.SetFloat(definition.propertyName, value.floatValue);
                }
                break;

            case MaterialPropertyType.Vector4:
                {
                    mpb.SetVector(definition.propertyName, value.vectorValue);
                }
                break;

            case MaterialPropertyType.Color:
                {
                    mpb.SetColor(definition.propertyName, value.colorValue);
                }
                break;

            case MaterialPropertyType.Texture:
                {
                    Texture texture = value.textureValue;
                    // A null texture is written as the black texture instead of being passed
                    // through.
                    if (texture == null) texture = Texture2D.blackTexture;
                    mpb.SetTexture(definition.propertyName, texture);
                }
                break;

            case MaterialPropertyType.Alpha:
                {
                    // An Alpha value is written as the full colour, whose RGB came from the
                    // captured default.
                    mpb.SetColor(definition.propertyName, value.colorValue);
                }
                break;
        }
    }

    /// <summary>
    /// Writes directly onto a material rather than a block; MaterialGroup uses it to bake
    /// keywordProperties into its clone, with the same null-texture rule.
    /// </summary>
    public static void SetMaterialProperty(Material material,
        MaterialPropertyDefinition definition, MaterialPropertyValue value)
    {
        switch (definition.type)
        {
            case MaterialPropertyType.Float:
                {
                    material.SetFloat(definition.propertyName, value.floatValue);
                }
                break;

            case MaterialPropertyType.Vector4:
                {
                    material.SetVector(definition.propertyName, value.vectorValue);
                }
                break;

            case MaterialPropertyType.Color:
                {
                    material.SetColor(definition.propertyName, value.colorValue);
                }
                break;

            case MaterialPropertyType.Texture:
                {
                    Texture texture = value.textureValue;
                    if (texture == null) texture = Texture2D.blackTexture;
                    material.SetTexture(definition.propertyName, texture);
                }
                break;

            case MaterialPropertyType.Alpha:
                {
                    material.SetColor(definition.propertyName, value.colorValue);
                }
                break;
        }
    }

    [ContextMenu("Setup Standard Alpha Blending")]
    void SetupStandardFading()
    {
        // Entries are appended on each use, so running this twice duplicates them. It affects only
        // groups created afterwards, because existing groups are found again rather than rebuilt.
        keywords.Add(new ShaderKeyword("_ALPHABLEND_ON", true));
        keywordProperties.Add(new MaterialProperty("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha));
        keywordProperties.Add(new MaterialProperty("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha));
        // 3000 is Unity's Transparent render queue value.
        queue = 3000;
    }
}

/// <summary>
/// Supplies the fixed list of names for propertyName, shown in play mode too and labelled Name.
/// UpdateNameList copies the array, so changes to nameList leave the array intact.
/// </summary>
public class CommonPropertyNameListAttribute : NameListAttribute
{
    public static readonly string[] properties =
    {
        "_Color",
        "_MainTex",
        "_CutOff",
        "_DstBlend",
        "_SrcBlend",
        "_ZWrite"
    };

    public override bool ShowInPlaymode()
    {
        return true;
    }

    public override string GetLabel()
    {
        return "Name";
    }

    public override void UpdateNameList()
    {
        nameList = new List<string>(properties);
    }
}

/// <summary>
/// Uses the same scheme for ShaderKeyword.keyword, labelled Keyword.
/// </summary>
public class CommonKeywordListAttribute : NameListAttribute
{
    public static readonly string[] properties =
    {
        "_ALPHABLEND_ON",
        "_ALPHAPREMULTIPLY_ON"
    };

    public override bool ShowInPlaymode()
    {
        return true;
    }

    public override string GetLabel()
    {
        return "Keyword";
    }

    public override void UpdateNameList()
    {
        nameList = new List<string>(properties);
    }
}

/// <summary>
/// Overrides only the label and play-mode visibility and supplies no names of its own.
/// </summary>
public class RenderQueueListAttribute : NameListAttribute
{
    public override bool ShowInPlaymode()
    {
        return true;
    }

    public override string GetLabel()
    {
        return "Queue";
    }
}
