// Implemented by components that PrefabInstance tells when it has created its prefab's instance.
using UnityEngine;

public interface IPrefabInstanceCallback
{
    void OnInstanceCreated(GameObject instance);
}
