/*
 * Holds a free-text note on a GameObject, edited in the Inspector as a ten-line text box.
 */
using UnityEngine;

public class EditorNote : MonoBehaviour
{
	[Multiline(10)]
	public string note;
}
