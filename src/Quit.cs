/*
 * Wraps Application.Quit in a public method other components can call.
 */
using UnityEngine;

public class Quit : MonoBehaviour
{
    public void Quitter()
    {
        Application.Quit();
    }
}
