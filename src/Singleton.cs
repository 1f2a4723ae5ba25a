using UnityEngine;

/// <summary>
/// Base for components that have one instance in the scene, reached through Instance.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T m_Instance;

    /// <summary>
    /// The scene's active T, cached. With none in the scene a new GameObject named after T is made
    /// to carry one. A destroyed instance compares equal to null, so it is looked up again.
    /// </summary>
    public static T Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<T>();

                if (m_Instance == null)
                {
                    m_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }

            return m_Instance;
        }
    }
}
