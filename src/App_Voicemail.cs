/*
 * An App subclass whose Start and Update are both empty.
 */
using UnityEngine;

public class App_Voicemail : App
{   
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
