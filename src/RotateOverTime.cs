/*
 * Turns by axisSpeeds degrees each fixed step; randomStart first sets the angles to axisSpeeds
 * times a random 0-360.
 */
using UnityEngine;

public class RotateOverTime : MonoBehaviour 
{
	public bool randomStart;
	public Vector3 axisSpeeds;
	
	void Start()
	{
		if( randomStart )
			transform.localEulerAngles = axisSpeeds * Random.Range( 0f, 360f );
	}
	
	void FixedUpdate() 
	{
		transform.Rotate( axisSpeeds, Space.Self );
	}
}
