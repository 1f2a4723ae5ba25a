using UnityEngine;

/// <summary>
/// An empty component with no behaviour yet.
/// </summary>
public class UsersPanel : MonoBehaviour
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
