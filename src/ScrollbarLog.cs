/*
 * Logs each float value it receives to the Unity console.
 */
using UnityEngine;

public class ScrollbarLog : MonoBehaviour
{
    public void LogValue(float value)
    {
        Debug.Log("Value: " + value);
    }
}
