/*
 * Writes its own colour, float, texture-offset and texture-pick fields into a material in one of
 * two modes. With animateRealAsset on, LateUpdate writes into the assigned material each frame,
 * and OnDisable puts back the colours and floats snapshotted on the first pass. With it off, the
 * base class calls OnAssignModifiedMaterials after swapping in per-renderer copies, and the values
 * go into the first copy. GetPropertyForAttribute maps attribute names to slot fields and raises
 * the slot counters that gate the writes.
 */
using UnityEngine;

public class FBXAttributeAnimator : MaterialModifier {

	public Material material;

	public bool animateRealAsset;

	public string colorAttribute0;
	public string colorAttribute1;
	public string colorAttribute2;
	public string colorAttribute3;
	public string floatAttribute0;
	public string floatAttribute1;
	public string floatAttribute2;
	public string floatAttribute3;
	public string vectorAttribute0;
	public string vectorAttribute1;
	public string vectorAttribute2;
	public string vectorAttribute3;

	/// <summary>
	/// Texture pick, truncated toward zero to an index into textures, so 2.7 selects textures[2].
	/// </summary>
	public float texture0;

	public Texture[] textures;

	/// <summary>
	/// A count of N writes slots 0 to N-1 of that kind, so 0 writes none and 4 or more writes all
	/// four.
	/// </summary>
	public int colorProperties = 0;
	public int floatProperties = 0;
	public int vectorProperties = 0;
	public int textureProperties = 0;

	public string colorProperty0 = "_Color";
	public string colorProperty1 = "_EmissionColor";
	public string colorProperty2 = "_SpecColor";
	public string colorProperty3 = "_Emission";
	public string floatProperty0 = "_Cutoff";
	public string floatProperty1 = "_Shininess";
	public string floatProperty2 = "_Displacement";
	public string floatProperty3 = "_Parallax";
	public string vectorProperty0 = "_MainTex";
	public string vectorProperty1 = "_EmissionMap";
	public string vectorProperty2 = "_DetailAlbedoMap";
	public string vectorProperty3 = "_NotUsed";
	public string textureAttribute0 = "_MainTex";

	public float float0;
	public float float1;
	public float float2;
	public float float3;
	public Vector4 vector0;
	public Vector4 vector1;
	public Vector4 vector2;
	public Vector4 vector3;

	public Color color0 = Color.white;
	public Color color1 = Color.white;
	public Color color2 = Color.white;
	public Color color3 = Color.white;

	/// <summary>
	/// Snapshot of color0-3 and float0-3, taken from this component's fields once, at the first
	/// animated LateUpdate, and read back by RestoreOriginalValues.
	/// </summary>
	[HideInInspector]
	private Color[] originalColors;
	[HideInInspector]
	private float[] originalFloats;

	void OnDisable()
	{
		if (material && animateRealAsset)
		{
			// only colours and floats are put back; texture offsets and the texture pick keep their
			// last values.
			RestoreOriginalValues ();
			//reset values:
			if(material){
				UpdateColors();
				UpdateFloats();
			}
		}
	}

	public override void OnAssignModifiedMaterials()
	{
		// sharedMaterial here is the first per-renderer copy the base class has just assigned, so
		// these writes do not reach the original asset.
		if(!animateRealAsset && meshRenderer.sharedMaterial)
		{
			material = meshRenderer.sharedMaterial;
			UpdateColors();
			UpdateFloats();
			UpdateVectors();
			UpdateTextures();
		}
	}

	private void RestoreOriginalValues()
	{
		// Only StoreOriginalValues fills these arrays, and it always builds both with four
		// entries, so checking the colours alone also covers the floats.
		if (originalColors != null && originalColors.Length > 0)
		{
			color0 = originalColors[0];
			color1 = originalColors[1];
			color2 = originalColors[2];
			color3 = originalColors[3];

			float0 = originalFloats[0];
			float1 = originalFloats[1];
			float2 = originalFloats[2];
			float3 = originalFloats[3];
		}
	}

	private void StoreOriginalValues()
	{
		originalFloats = new float[] { float0, float1, float2, float3 };
		originalColors = new Color[] { color0, color1, color2, color3 };	
	}

	void LateUpdate()
	{
		if (material && animateRealAsset)
		{
			if(originalColors == null)
				StoreOriginalValues();
			
			UpdateColors ();
			UpdateFloats ();
			UpdateVectors ();
			UpdateTextures ();
		}
	}

	private void UpdateVectors()
	{
		if (vectorProperties > 0)
			material.SetTextureOffset (vectorProperty0, new Vector2 (vector0.z, vector0.w));
		if (vectorProperties > 1)
			material.SetTextureOffset (vectorProperty1, new Vector2 (vector1.z, vector1.w));
		if (vectorProperties > 2)
			material.SetTextureOffset (vectorProperty2, new Vector2 (vector2.z, vector2.w));
		if (vectorProperties > 3)
			material.SetTextureOffset (vectorProperty3, new Vector2 (vector3.z, vector3.w));
	}

	private void UpdateColors()
	{
		if (colorProperties > 0)
			material.SetColor (colorProperty0, color0);
		if (colorProperties > 1)
			material.SetColor (colorProperty1, color1);
		if (colorProperties > 2)
			material.SetColor (colorProperty2, color2);
		if (colorProperties > 3)
			material.SetColor (colorProperty3, color3);
	}

	private void UpdateFloats()
	{
		if (floatProperties > 0)
			material.SetFloat (floatProperty0, float0);
		if (floatProperties > 1)
			material.SetFloat (floatProperty1, float1);
		if (floatProperties > 2)
			material.SetFloat (floatProperty2, float2);
		if (floatProperties > 3)
			material.SetFloat (floatProperty3, float3);
	}

	private void UpdateTextures()
	{
		if (textureProperties > 0) 
		{
			// The cast truncates toward zero, so -0.5 also gives index 0; an out-of-range index or
			// an empty entry leaves the current texture in place.
			int textureIndex = (int)texture0;
			if (textureIndex >= 0 && textureIndex < textures.Length && textures[textureIndex] != null)
				material.SetTexture (textureAttribute0, textures[textureIndex]);
		}
	}
		
	public string GetPropertyForAttribute(string attribute)
	{
		// The last character picks the kind: R, G, B or A makes a colour channel, U or V a texture
		// offset, and anything else a float.
		bool isAColorComponent = attribute.EndsWith ("R") || attribute.EndsWith ("G") || attribute.EndsWith ("B") || attribute.EndsWith ("A");
		bool isVector = attribute.EndsWith ("U") || attribute.EndsWith ("V");

		if (isAColorComponent) 
		{
			// The channel letter is dropped so all channels of one colour share a slot: with no
			// slots used, DiffuseR sets colorAttribute0 to Diffuse and returns color0 with the
			// count at 1, and a later DiffuseG matches it and returns color0 again.
			attribute = attribute.Remove (attribute.Length - 1);

			// Slots are tried in order; the first one already holding this name or still empty
			// wins, and the count is only ever raised, never lowered.
			if (colorAttribute0 == attribute || string.IsNullOrEmpty(colorAttribute0)) 
			{
				colorAttribute0 = attribute;
				colorProperties = Mathf.Max (colorProperties, 1);
				return "color0";
			} 
			else if (colorAttribute1 == attribute || string.IsNullOrEmpty(colorAttribute1)) 
			{
				colorAttribute1 = attribute;
				colorProperties = Mathf.Max (colorProperties, 2);
				return "color1";
			} 
			else if (colorAttribute2 == attribute || string.IsNullOrEmpty(colorAttribute2)) 
			{
				colorAttribute2 = attribute;
				colorProperties = Mathf.Max (colorProperties, 3);
				return "color2";
			} 
			else if (colorAttribute3 == attribute || string.IsNullOrEmpty(colorAttribute3)) 
			{
				colorAttribute3 = attribute;
				colorProperties = Mathf.Max (colorProperties, 4);
				return "color3";
			}
		} 
		else
		{
			if (isVector)
			{
				// Every U or V attribute lands in vector0 and overwrites its name, with the
				// channel letter kept.
				vectorAttribute0 = attribute;
				vectorProperties = Mathf.Max (vectorProperties, 1);
				return "vector0";
			} 
			else if (floatAttribute0 == attribute || string.IsNullOrEmpty(floatAttribute0)) 
			{
				floatAttribute0 = attribute;
				floatProperties = Mathf.Max (floatProperties, 1);
				return "float0";
			} 
			else if (floatAttribute1 == attribute || string.IsNullOrEmpty(floatAttribute1)) 
			{
				floatAttribute1 = attribute;
				floatProperties = Mathf.Max (floatProperties, 2);
				return "float1";
			} 
			else if (floatAttribute2 == attribute || string.IsNullOrEmpty(floatAttribute2)) 
			{
				floatAttribute2 = attribute;
				floatProperties = Mathf.Max (floatProperties, 3);
				return "float2";
			} 
			else if (floatAttribute3 == attribute || string.IsNullOrEmpty(floatAttribute3)) 
			{
				floatAttribute3 = attribute;
				floatProperties = Mathf.Max (floatProperties, 4);
				return "float3";
			}
		}

		// Reached when all four slots of that kind hold other names; callers get this text instead
		// of a field name.
		return "Property could not be found or created";
	}

	private void UpdateColorPropertiesCount(int count)
	{
		
	}
}
