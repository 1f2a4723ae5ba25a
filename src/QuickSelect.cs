/*
 * Editor context-menu actions that fill the selection array with the GameObjects of each component
 * of a chosen type found under this object, inactive ones excluded. Each action goes through
 * SelectInChildren, which replaces the array every time.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuickSelect : MonoBehaviour
{
    public GameObject[] selection;


    [ContextMenu("Select")]
    void Select()
    {


    }

    [ContextMenu("Colliders")]
    void SelectCollidersInChildren()
    {
        SelectInChildren<Collider>();
    }

    [ContextMenu("Rigidbody")]
    void SelectRigidbodiesInChildren()
    {
        SelectInChildren<Rigidbody>();
    }

    [ContextMenu("MeshRenderer")]
    void SelectRenderersInChildren()
    {
        SelectInChildren<MeshRenderer>();
    }

    [ContextMenu("TrackTransform")]
    void SelectTrackTransformsInChildren()
    {
        SelectInChildren<TrackTransform>();
    }

    [ContextMenu("Materials")]
    void SelectMaterials()
    {
        SelectInChildren<Renderer>();

        // Gathers each distinct shared material once across the selected renderers; the list is
        // local and not kept after the method returns.
        List<Material> uniqueMats = new List<Material>();
        for (int i = 0; i < selection.Length; i++)
        {
            var rend = selection[i].GetComponent<Renderer>();
            for (int j = 0; j < rend.sharedMaterials.Length; j++)
            {
                if (!uniqueMats.Contains(rend.sharedMaterials[j]))
                {
                    uniqueMats.Add(rend.sharedMaterials[j]);
                }
            }
        }
    }

    private void SelectInChildren<T>() where T : Component
    {
        var data = GetComponentsInChildren<T>();
        // One entry per component, so an object with two matching components appears twice.
        selection = new GameObject[data.Length];
        for (int i = 0; i < data.Length; i++)
        {
            selection[i] = data[i].gameObject;
        }
    }
}
