/*
 * Keeps a per-GameObject list of keyed actions and runs each one every LateUpdate, but only in
 * play mode. Get finds the object's operator or adds one. The + operator appends a KeyAction, and
 * - removes by key. A KeyAction binds stored arguments to a callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[ExecuteInEditMode]
public class ActionOperator : MonoBehaviour 
{
	[HideInInspector]
	public List<KeyAction> actions = new List<KeyAction>();

	private void PerformUpdate()
	{
		// ExecuteInEditMode makes LateUpdate fire in the editor too, and this check keeps actions
		// from running there.
		if (Application.isPlaying)
		{
			// a copy, so an action may add or remove actions while it runs.
			foreach (KeyAction act in actions.ToArray())
			{
				if (act != null && act.action != null && this != null && gameObject != null)
					act.Do (gameObject);
			}
		}
	}

	private void LateUpdate()
	{
		PerformUpdate ();
	}

	public static ActionOperator operator + (ActionOperator op, KeyAction action)
	{
		op.actions.Add (action);
		return op;
	}

	public static ActionOperator operator - (ActionOperator op, string actionKey)
	{
		// Removes only the first action whose key matches.
		op.actions.Remove (op.actions.Find (obj => obj.key == actionKey));
		return op;
	}

	public static ActionOperator Get (GameObject go)
	{
		if (!go)
			return null;

		ActionOperator actOp = go.GetComponent<ActionOperator> ();
		if (!actOp)
			actOp = go.AddComponent<ActionOperator> ();

		return actOp;
	}
}

public class KeyAction
{
	public string key;
	private string name;
	private float[] floatArray;

	public Action<string, float[], GameObject> action;

	public KeyAction (string key, string name, float[] floatArray, Action<string, float[], GameObject> action)
	{
		this.key = key;
		this.name = name;
		this.floatArray = floatArray;
		this.action = action;
	}

	/// <summary>
	/// Calls the callback with the name and numbers given at construction, plus the object it runs
	/// on.
	/// </summary>
	public void Do (GameObject go)
	{
		if (action != null)
			action.Invoke (name, floatArray, go);
	}
}
