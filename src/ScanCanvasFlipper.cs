/*
 * Mirrors this object on X whenever the main camera's X is greater than its own; otherwise resets
 * its scale to one.
 */
using UnityEngine;

public class ScanCanvasFlipper : MonoBehaviour
{
    private void Update()
    {
        if (Camera.main)
        {
            if (Camera.main.transform.position.x > transform.position.x)
            {
                transform.localScale = new Vector3(-1, 1, 1);
            }
            else
            {
                transform.localScale = Vector3.one;
            }
        }
    }
}
