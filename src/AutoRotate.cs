/*
 * Spins its transform every frame by adding a growing step to its local Euler angles, so the
 * turning speeds up over time. Awake seeds the step from RotationAngle and sets the speed only
 * when RotateOnStart is on.
 */
using UnityEngine;

public class AutoRotate : MonoBehaviour {

    [SerializeField] Vector3 RotationAngle;
    [SerializeField] bool RandomAngleOnStart;
    [SerializeField] bool RotateOnStart;
    [SerializeField] float RotationSpeed;

    private Vector3 currentAngle;
    private float currentSpeed;

	private void Awake () {
        currentAngle = RotationAngle;

        if (RotateOnStart)
        {
            currentSpeed = RotationSpeed;
        }
        else
        {
            currentSpeed = 0;
        }

        if(RandomAngleOnStart)
        {
            // The whole vector is scaled by a single random factor from 0 to 360, so (0,1,0)
            // becomes (0,k,0) and never gains another axis.
            currentAngle = RotationAngle * Random.Range(0f, 360f);
        }
	}

    private void Update()
    {
        // Without a speed (RotateOnStart off) it stays still instead of dividing by zero.
        if (currentSpeed == 0)
            return;
       
            // A larger speed gives a smaller increment. For example, RotationAngle (0,1,0) with
            // speed 2 adds 0.5 degrees to the step each frame.
            currentAngle += RotationAngle * (1.0f / currentSpeed);
            transform.localEulerAngles += currentAngle;
       
    }



}
