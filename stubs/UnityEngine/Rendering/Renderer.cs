// Stand-in for UnityEngine.Renderer, MeshRenderer, SkinnedMeshRenderer, MeshFilter and Mesh: nothing is drawn, the materials, property block and bounds are kept.
namespace UnityEngine;

public class Renderer : Component
{
    [SerializeField] internal bool m_Enabled = true;
    [SerializeField] internal Material[] m_Materials;
    /// <summary>The renderer's own copy made by <see cref="material"/>; made again if slot 0 no longer holds it.</summary>
    internal Material m_Instance;
    internal readonly MaterialPropertyBlock m_PropertyBlock = new MaterialPropertyBlock();

    internal Renderer() { }

    public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

    public Material sharedMaterial
    {
        get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
        set
        {
            if (m_Materials.Length == 0)
                m_Materials = new Material[1];
            m_Materials[0] = value;
        }
    }

    public Material[] sharedMaterials
    {
        get { return (Material[])m_Materials.Clone(); }
        set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
    }

    /// <summary>On first use, replaces slot 0 with a copy named "&lt;name&gt; (Instance)"; the shared asset is untouched.</summary>
    public Material material
    {
        get
        {
            Material shared = sharedMaterial;
            if (shared == null)
                return null;
            if (ReferenceEquals(shared, m_Instance))
                return shared;
            m_Instance = new Material(shared);
            m_Instance.name = shared.name + " (Instance)";
            m_Materials[0] = m_Instance;
            return m_Instance;
        }
    }

    public void SetPropertyBlock(MaterialPropertyBlock properties)
    {
        m_PropertyBlock.Clear();
        if (properties != null)
            m_PropertyBlock.CopyFrom(properties);
    }

    public void GetPropertyBlock(MaterialPropertyBlock dest)
    {
        dest.Clear();
        dest.CopyFrom(m_PropertyBlock);
    }

    internal virtual Mesh mesh { get { MeshFilter f = GetComponent<MeshFilter>(); return f != null ? f.sharedMesh : null; } }

    /// <summary>World-space box around the mesh bounds' eight corners; a zero-size box at the position without a mesh.</summary>
    public Bounds bounds
    {
        get
        {
            Mesh m = mesh;
            if (m == null)
                return new Bounds(transform.position, Vector3.zero);
            Matrix4x4 toWorld = transform.localToWorldMatrix;
            Vector3 c = m.bounds.center, e = m.bounds.extents;
            Vector3 min = Vector3.zero, max = Vector3.zero;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = c + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
                Vector3 p = toWorld.MultiplyPoint3x4(corner);
                min = i == 0 ? p : Vector3.Min(min, p);
                max = i == 0 ? p : Vector3.Max(max, p);
            }
            return new Bounds((min + max) * 0.5f, max - min);
        }
    }
}

public class MeshRenderer : Renderer
{
    internal MeshRenderer() { }
}

public class SkinnedMeshRenderer : Renderer
{
    [SerializeField] internal Mesh m_Mesh;

    internal SkinnedMeshRenderer() { }

    public Mesh sharedMesh { get { return m_Mesh; } internal set { m_Mesh = value; } }

    internal override Mesh mesh { get { return m_Mesh; } }
}

public class MeshFilter : Component
{
    [SerializeField] internal Mesh m_Mesh;

    internal MeshFilter() { }

    public Mesh sharedMesh { get { return m_Mesh; } internal set { m_Mesh = value; } }
}

public class Mesh : Object
{
    /// <summary>Local-space bounds of the vertices.</summary>
    internal Bounds bounds = new Bounds(Vector3.zero, Vector3.one);

    internal Mesh() { }

    internal Mesh(string name, Bounds bounds)
    {
        this.name = name;
        this.bounds = bounds;
    }
}
