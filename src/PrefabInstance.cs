/*
 * Collects the meshes, world matrices and materials of a prefab into the things list whenever the
 * component is validated or enabled, following enabled, active nested PrefabInstance components
 * recursively. In play mode, enabling it also instantiates the prefab as a child, keeping the
 * prefab's own rotation and scale. It then notifies the components implementing
 * IPrefabInstanceCallback under this object's parent, or under itself when it has no parent.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class PrefabInstance : MonoBehaviour
{
    public GameObject prefab;

    /// <summary>
    /// Not serialized, so the list is rebuilt from prefab on validate and enable rather than stored
    /// with the scene.
    /// </summary>
    [System.NonSerializedAttribute]
    public List<Thingy> things = new List<Thingy>();

    public struct Thingy
    {
        public Mesh mesh;
        public Matrix4x4 matrix;
        public List<Material> materials;
    }

    protected virtual void OnValidate()
    {
        things.Clear();

        if (enabled) Rebuild(prefab, Matrix4x4.identity);
    }

    protected virtual void OnEnable()
    {
        things.Clear();

        if (enabled) Rebuild(prefab, Matrix4x4.identity);

        if (Application.isPlaying)
        {
            // build a scene to instance in
            if (transform.childCount == 0)
            {
                var pfb = Instantiate(prefab);
                pfb.name = prefab.name;
                Quaternion rot = pfb.transform.localRotation;
                Vector3 scale = pfb.transform.localScale;
                // Rotation and scale are captured before reparenting and written back as local
                // values, so the copy keeps the prefab's own values relative to this object, while
                // its position is reset to this object's origin.
                pfb.transform.parent = transform;
                pfb.transform.localPosition = Vector3.zero;
                pfb.transform.localScale = scale;
                pfb.transform.localRotation = rot;

                Transform parent = (bool)transform.parent ? transform.parent : transform;
                var all = parent.GetComponentsInChildren(typeof(IPrefabInstanceCallback));
                for (int i = 0; i < all.Length; i++) (all[i] as IPrefabInstanceCallback).OnInstanceCreated(pfb);
            }
        }
    }

    protected virtual void Rebuild(GameObject source, Matrix4x4 inMatrix)
    {
        if (source == null) return;

        // Shifts the source so its root position becomes the origin: a root at (5,0,0) with a
        // child mesh at (6,0,0) ends up at (1,0,0) before inMatrix applies.
        var offs = Matrix4x4.TRS(-source.transform.position, Quaternion.identity, Vector3.one);
        var outMatrix = inMatrix * offs;

        // get all renderers in all children
        foreach (Renderer rend in source.GetComponentsInChildren(typeof(Renderer), true))
        {
            // Skinned renderers hold their own mesh; any other renderer needs a MeshFilter, and one
            // without (particles, sprites, lines) has no mesh to preview.
            if ((rend as SkinnedMeshRenderer) == null && rend.GetComponent<MeshFilter>() == null) continue;
            Mesh mesh = (rend as SkinnedMeshRenderer) != null ? (rend as SkinnedMeshRenderer).sharedMesh : rend.GetComponent<MeshFilter>().sharedMesh;
            things.Add(new Thingy
            {
                mesh = mesh,
                matrix = outMatrix * rend.transform.localToWorldMatrix,
                materials = new List<Material>(rend.sharedMaterials),
            });
        }

        foreach (var pfb in source.GetComponentsInChildren(typeof(PrefabInstance), true))
        {
            PrefabInstance ins = pfb as PrefabInstance;
            if (ins.enabled && ins.gameObject.activeSelf) Rebuild(ins.prefab, outMatrix * ins.transform.localToWorldMatrix);
        }
    }
}

public static class PrefabInstanceCallbacks
{
    public delegate void PrefabInstanceDelegate(PrefabInstance instance);

    public static void SafeInvoke(PrefabInstanceDelegate instanceDelegate, PrefabInstance instance)
    {
        if (instanceDelegate != null)
        {
            instanceDelegate(instance);
        }
    }

}
