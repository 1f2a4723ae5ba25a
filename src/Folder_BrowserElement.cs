using UnityEngine;

/// <summary>
/// An empty component with no behaviour; BrowserElement does the work for both kinds.
/// </summary>
public class Folder_BrowserElement : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
