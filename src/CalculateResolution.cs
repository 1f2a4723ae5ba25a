/*
 * Edit-mode component holding a camera transform reference; its Update only checks that reference.
 */
using UnityEngine;



[ExecuteInEditMode]
public class CalculateResolution : MonoBehaviour
{
	
	public Transform cameraPosition;
	
	[SerializeField] void Update ()
	{
		if(cameraPosition)
		{
		}
	}
}
