/*
 * On Awake, turns each serialized FBXAction into a KeyAction keyed fbx on the object's
 * ActionOperator, picking its callback from the lambdas table by actionIndex, then removes itself.
 * The callbacks spin the transform, scroll a texture offset, or copy the renderer's enabled state
 * to child mesh renderers. The first two are scaled by frame time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FBXLambdas : MonoBehaviour 
{
	public List<FBXAction> v3Lambdas;

	/// <summary>
	/// Indices into lambdas, so they must match its element order.
	/// </summary>
	public const int ROTATE = 0;
	public const int UVOFFSET = 1;
	public const int CHILDRENDERERS = 2;

	void Awake()
	{
		ActionOperator actionOperator = ActionOperator.Get (gameObject);
		foreach (FBXAction act in v3Lambdas) 
		{
			actionOperator += new KeyAction ("fbx", act.stringValue, act.floatArray, lambdas [act.actionIndex]);
			// Rotating entries also start at a random angle about the local z axis.
			if (act.actionIndex == ROTATE)
				transform.Rotate (Vector3.forward * UnityEngine.Random.Range (0.0f, 360.0f));

		}
		// Registration happens once; the registered actions keep running from the operator after
		// this component is gone.
		DestroyImmediate (this);
	}

	[Serializable]
	public class FBXAction
	{
		public int actionIndex;
		public string stringValue;
		public float[] floatArray;

		public FBXAction(int actionIndex, string stringValue, float[] floatArray)
		{
			this.actionIndex = actionIndex;
			this.stringValue = stringValue;
			this.floatArray = floatArray;
		}
	}

	public static Vector3 ArrayToVector3(float[] array)
	{
		// Fewer than three numbers give a zero vector.
		if (array.Length < 3)
			return Vector3.zero;

		return new Vector3 (array [0], array [1], array [2]);
	}

	public static Vector2 ArrayToVector2(float[] array)
	{
		if (array.Length < 2)
			return Vector3.zero;

		return new Vector2 (array [0], array [1]);
	}

	public static float[] Vector3ToArray(Vector3 v3)
	{
		return new float[] {v3.x, v3.y, v3.z};
	}

	public static float[] Vector2ToArray(Vector2 v2)
	{
		return new float[] {v2.x, v2.y};
	}

	public static Action<string, float[], GameObject>
		rotate = (string s, float[] v3, GameObject obj) => obj.transform.Rotate(ArrayToVector3 (v3) * Time.deltaTime),
		uvOffset = (string s, float[] v3, GameObject obj) => 
			obj.GetComponent<Renderer>().material.SetTextureOffset(s, obj.GetComponent<Renderer>().material.GetTextureOffset(s) + ArrayToVector2(v3) * Time.deltaTime),
		childRenderers = (string s, float[] v3, GameObject obj) => 
			new List<MeshRenderer>(obj.GetComponentsInChildren<MeshRenderer>(true)).ForEach(child => 
				child.enabled = obj.GetComponent<Renderer>().enabled
			);

	public static Action<string, float[], GameObject>[] lambdas = new Action<string, float[], GameObject>[]
	{
		rotate, uvOffset, childRenderers
	};
}
