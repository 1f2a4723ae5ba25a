using UnityEngine;

/// <summary>
/// Empty Start and Update leave all behaviour to App.
/// </summary>
public class App_Mail : App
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
