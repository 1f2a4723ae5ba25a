using UnityEngine;

/// <summary>
/// Implemented by components that PrefabInstance tells when it has created its prefab's instance.
/// </summary>
public interface IPrefabInstanceCallback
{
    void OnInstanceCreated(GameObject instance);
}
