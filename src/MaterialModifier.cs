using UnityEngine;

//edit values of a single mesh renderer 
[ExecuteInEditMode]
public class MaterialModifier : MonoBehaviour
{
	//valores/estado original do material, copia dos materiais que esta usando, e referencia se esta em estado modificado ou nao
	private Material[] originalMaterials;
	private Material[] copyMaterials;
	private bool modified = false;
	//referência ao componente do mesh renderer neste objeto
	private MeshRenderer mMeshRenderer;
	protected MeshRenderer meshRenderer
	{
		get
		{
			if (mMeshRenderer == null)
				mMeshRenderer = GetComponent<MeshRenderer> ();
			return mMeshRenderer;
		}
	}

	private void CheckOriginalMaterialsExist()
	{
		if (originalMaterials == null || originalMaterials.Length == 0)
			originalMaterials = meshRenderer.sharedMaterials.Clone () as Material[];
	}

	/// <summary>
	/// copies are swapped in just before this object renders, and OnRenderObject swaps the
	/// originals back afterward.
	/// </summary>
	void OnWillRenderObject()
	{
		if (enabled && !modified)
			SetModified ();
	}

	void OnRenderObject()
	{
		if (modified)
			ResetMaterials ();
	}

	// copies are DontSave, so they are never unloaded unless destroyed here.
	void OnDestroy()
	{
		if (copyMaterials != null)
			for (int i = 0; i < copyMaterials.Length; i++)
				DestroyImmediate (copyMaterials [i], true);
	}

	private void SetModified()
	{
		if (!MaterialsAreSynced (originalMaterials, meshRenderer.sharedMaterials))
		{
			foreach (Material mat in meshRenderer.sharedMaterials) 
			{
				// a _COPY material means copies are already assigned, so they are not taken as
				// originals and this pass is skipped.
				if(mat != null && mat.name.EndsWith("_COPY"))
				{
					modified = false;
					return;
				}
			}
			// newly assigned materials become the originals.
			originalMaterials = meshRenderer.sharedMaterials.Clone () as Material[];
			//no caso dos materiais usados mudarem, salvar as mudanças feitas
		}
		// copies are rebuilt only when the count changes; otherwise each is reset from its
		// original, so changes to an original reach its copy before subclasses apply their values
		// again.
		if (copyMaterials == null || copyMaterials.Length != originalMaterials.Length) {
			// old copies are destroyed before new ones are made, so they don't pile up.
			if (copyMaterials != null)
				for (int i = 0; i < copyMaterials.Length; i++)
					DestroyImmediate (copyMaterials [i], true);
			copyMaterials = new Material[originalMaterials.Length];

			//para cada material usado, copia um pra ser usado e editado pra nao poluir o original
			for (int i = 0; i < originalMaterials.Length; i++) {
				// an empty slot keeps an empty copy.
				if (originalMaterials [i] == null)
					continue;
				Material copy = new Material (meshRenderer.sharedMaterials [i]);
				copy.name += "_COPY";
				// DontSave keeps copies out of scene and asset saves.
				copy.hideFlags = HideFlags.DontSave;
				copyMaterials [i] = copy;
			}
		} else {
			//se os materiais originais foram mudados, atualizar os usados com a mudança
			for (int i = 0; i < originalMaterials.Length; i++) {
				if (originalMaterials [i] == null || copyMaterials [i] == null)
					continue;
				copyMaterials [i].shader = originalMaterials [i].shader;
				copyMaterials [i].CopyPropertiesFromMaterial (originalMaterials [i]);
				copyMaterials [i].renderQueue = originalMaterials [i].renderQueue;
			}
		}
		// subclasses write their values in OnAssignModifiedMaterials, once the copies are on the
		// renderer.
		OnWillAssignModifiedMaterials ();
		meshRenderer.sharedMaterials = copyMaterials;
		OnAssignModifiedMaterials ();
		modified = true;
	}

	public virtual void OnWillAssignModifiedMaterials()
	{

	}

	public virtual void OnAssignModifiedMaterials()
	{

	}

	private void ResetMaterials()
	{
		if (originalMaterials != null)
			meshRenderer.sharedMaterials = originalMaterials;
		modified = false;
	}

	//comparar se items de cada array de material sao iguais
	private bool MaterialsAreSynced(Material[] a, Material[] b)
	{
		if (a == null || b == null || a.Length != b.Length)
			return false;

		for (int i = 0; i < a.Length; i++)
		{
			if (a[i] != b[i])
				return false;
		}

		return true;
	}

}
