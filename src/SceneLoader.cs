/*
 * Loads the inspector-named scene in place of the current one.
 */
using UnityEngine;

public class SceneLoader : MonoBehaviour
{
    [SerializeField] string m_SceneName;

    public void LoadScene()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(m_SceneName);
    }
}
