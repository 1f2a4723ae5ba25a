// Stand-in for UnityEngine.Material, MaterialPropertyBlock and Shader: nothing is drawn, every value set is kept and can be read back.
using System.Collections.Generic;

namespace UnityEngine;

/// <summary>
/// Material keeps its properties in a MaterialPropertyBlock it owns, a dictionary from name to
/// boxed value, so colours and vectors read back as each other, while an unset name, or one holding
/// another kind of value, reads as zero or null. Texture tiling and offset are one Vector4 stored
/// under the name plus "_ST". Shader only lists the declared names that HasProperty also accepts,
/// and holds the global float table, which Engine.ResetState empties.
/// </summary>
public class Material : Object
{
    Shader m_Shader;
    int m_RenderQueue = -1;
    internal readonly MaterialPropertyBlock m_Properties = new MaterialPropertyBlock();
    internal readonly HashSet<string> m_Keywords = new HashSet<string>();
    internal readonly Dictionary<string, string> m_Tags = new Dictionary<string, string>();

    internal Material(Shader shader) { m_Shader = shader; }

    /// <summary>A copy with the source's name, shader, properties, keywords, tags and queue.</summary>
    public Material(Material source)
    {
        name = source.name;
        m_Shader = source.m_Shader;
        CopyPropertiesFromMaterial(source);
        foreach (KeyValuePair<string, string> tag in source.m_Tags)
            m_Tags[tag.Key] = tag.Value;
    }

    public Shader shader { get { return m_Shader; } set { m_Shader = value; } }

    /// <summary>-1 (or any negative) means the shader's queue.</summary>
    public int renderQueue
    {
        get { return m_RenderQueue >= 0 ? m_RenderQueue : m_Shader != null ? m_Shader.renderQueue : 2000; }
        set { m_RenderQueue = value; }
    }

    public bool HasProperty(string name)
    {
        return m_Properties.Has(name) || (m_Shader != null && m_Shader.m_Properties.Contains(name));
    }

    public void EnableKeyword(string keyword) { m_Keywords.Add(keyword); }
    public void DisableKeyword(string keyword) { m_Keywords.Remove(keyword); }
    internal bool IsKeywordEnabled(string keyword) { return m_Keywords.Contains(keyword); }

    public void SetOverrideTag(string tag, string val) { m_Tags[tag] = val; }
    internal string GetTag(string tag) { return m_Tags.TryGetValue(tag, out string v) ? v : string.Empty; }

    public void SetFloat(string name, float value) { m_Properties.SetFloat(name, value); }
    public void SetColor(string name, Color value) { m_Properties.SetColor(name, value); }
    public void SetVector(string name, Vector4 value) { m_Properties.SetVector(name, value); }
    public void SetTexture(string name, Texture value) { m_Properties.SetTexture(name, value); }
    public float GetFloat(string name) { return m_Properties.GetFloat(name); }
    public Color GetColor(string name) { return m_Properties.GetColor(name); }
    public Vector4 GetVector(string name) { return m_Properties.GetVector(name); }
    public Texture GetTexture(string name) { return m_Properties.GetTexture(name); }

    /// <summary>Tiling and offset live in "&lt;name&gt;_ST": tiling in xy, offset in zw, (1,1,0,0) when unset.</summary>
    Vector4 GetST(string name)
    {
        return m_Properties.Has(name + "_ST") ? m_Properties.GetVector(name + "_ST") : new Vector4(1f, 1f, 0f, 0f);
    }

    public void SetTextureOffset(string name, Vector2 value)
    {
        Vector4 st = GetST(name);
        SetVector(name + "_ST", new Vector4(st.x, st.y, value.x, value.y));
    }

    public void SetTextureScale(string name, Vector2 value)
    {
        Vector4 st = GetST(name);
        SetVector(name + "_ST", new Vector4(value.x, value.y, st.z, st.w));
    }

    public Vector2 GetTextureOffset(string name) { Vector4 st = GetST(name); return new Vector2(st.z, st.w); }
    public Vector2 GetTextureScale(string name) { Vector4 st = GetST(name); return new Vector2(st.x, st.y); }

    /// <summary>Properties, keywords and render queue, as the engine copies them; the shader stays.</summary>
    public void CopyPropertiesFromMaterial(Material mat)
    {
        m_Properties.Clear();
        m_Properties.CopyFrom(mat.m_Properties);
        m_Keywords.Clear();
        m_Keywords.UnionWith(mat.m_Keywords);
        m_RenderQueue = mat.m_RenderQueue;
    }
}

/// <summary>Per-renderer overrides; the engine reads them, so the getters are internal.</summary>
public sealed class MaterialPropertyBlock
{
    internal readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();

    public MaterialPropertyBlock() { }

    internal bool isEmpty { get { return m_Values.Count == 0; } }

    public void Clear() { m_Values.Clear(); }
    public void SetFloat(string name, float value) { m_Values[name] = value; }
    public void SetColor(string name, Color value) { m_Values[name] = value; }
    public void SetVector(string name, Vector4 value) { m_Values[name] = value; }
    public void SetTexture(string name, Texture value) { m_Values[name] = value; }

    internal bool Has(string name) { return m_Values.ContainsKey(name); }

    internal float GetFloat(string name)
    {
        return m_Values.TryGetValue(name, out object v) && v is float f ? f : 0f;
    }

    /// <summary>Colours and vectors share storage, as in the engine.</summary>
    internal Vector4 GetVector(string name)
    {
        m_Values.TryGetValue(name, out object v);
        if (v is Color c)
            return new Vector4(c.r, c.g, c.b, c.a);
        return v is Vector4 x ? x : Vector4.zero;
    }

    internal Color GetColor(string name)
    {
        m_Values.TryGetValue(name, out object v);
        if (v is Vector4 x)
            return new Color(x.x, x.y, x.z, x.w);
        return v is Color c ? c : new Color(0f, 0f, 0f, 0f);
    }

    internal Texture GetTexture(string name)
    {
        return m_Values.TryGetValue(name, out object v) ? v as Texture : null;
    }

    internal void CopyFrom(MaterialPropertyBlock other)
    {
        foreach (KeyValuePair<string, object> pair in other.m_Values)
            m_Values[pair.Key] = pair.Value;
    }
}

public class Shader : Object
{
    static readonly Dictionary<string, float> s_GlobalFloats = new Dictionary<string, float>();
    /// <summary>Property names the shader declares (filled by the host or tests); HasProperty answers true for them.</summary>
    internal readonly List<string> m_Properties = new List<string>();
    internal int renderQueue = 2000;

    static Shader()
    {
        Engine.ResetState += () =>
        {
            s_GlobalFloats.Clear();
        };
    }

    internal Shader(string name, params string[] properties)
    {
        this.name = name;
        m_Properties.AddRange(properties);
    }

    public static void SetGlobalFloat(string name, float value) { s_GlobalFloats[name] = value; }

    internal static float GetGlobalFloat(string name)
    {
        return s_GlobalFloats.TryGetValue(name, out float v) ? v : 0f;
    }
}
