/*
 * A MonoBehaviour whose Start and Update are both empty.
 */
using UnityEngine;

public class Mailer : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
