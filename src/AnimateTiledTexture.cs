using UnityEngine;
using System.Collections;

/// <summary>
/// Plays a sprite-sheet texture by stepping the material offset through columns × rows tiles.
/// </summary>
public class AnimateTiledTexture : MonoBehaviour
{
	// total number of columns for the texture
	public int columns = 2;
	// total number of rows for the texture
	public int rows = 2;
	// number of frames you want to play per second
	public float framesPerSecond = 10f;
	// starting index
	public int startIndex = 0;
	public float delayStart = 0;
	// reference to the material renderer
	private Renderer renderer;
	// the name of the main texture property. e.g. _MainTex
	public string textureName = "_MainTex";
    // Use this for initialization
	void Start ()
	{
		renderer = GetComponent<Renderer>();
		
		// Start shows startIndex at once; the coroutine then moves to startIndex + 1 after
		// delayStart.
		index = startIndex;
		
		// calculate index
		Vector2 offset = new Vector2((float)this.index / (float)columns - this.index / columns, rows - (float)(this.index / columns) / rows);
		
		// size of every tile
		Vector2 size = new Vector2(1.0f / columns, 1.0f / rows);
		// Touching renderer.material gives this renderer its own material copy, so other users of
		// the shared one are unaffected.
		renderer.material.SetTextureScale(textureName, size);
		renderer.material.SetTextureOffset(textureName, offset);
		
		StartCoroutine(UpdateTiling());
	}
	
	private IEnumerator UpdateTiling()
	{
		// The first step happens only after delayStart; each later step waits 1 / framesPerSecond
		// seconds.
		yield return new WaitForSeconds(delayStart);
		
		while (true)
		{
			// move to next index
			index++;
			// Wraps back to tile 0 after the last tile, so the loop never ends while the object is
			// active.
			if (index >= rows * columns)
				index = 0;
			
			// split into horizontal and vertical index
			// calculate index
			Vector2 offset = new Vector2((float)this.index / (float)columns - this.index / columns, rows - (float)(this.index / columns) / rows);
			
			// set the current tile		
			renderer.material.SetTextureOffset(textureName, offset);
			yield return new WaitForSeconds(1f / framesPerSecond);
		}
	}
	
	/// <summary>
	/// Overwritten by startIndex in Start before the coroutine reads it.
	/// </summary>
	private int index = -1;
}
