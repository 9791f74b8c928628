/*
 * Shows a texture from Resources/Textures on a renderer and exposes itself to Lua under a
 * configured variable name, so scripts can call SetTexture.
 */
using UnityEngine;

public class Billboard : MonoBehaviour
{
	[SerializeField] string startTexturePath;
	[SerializeField] Renderer textureRenderer;
	[SerializeField] string luaVariable;
	Material mat;

	void Start()
	{
		mat = textureRenderer.sharedMaterial;
		// Copies the shared material so texture changes stay on this renderer.
		mat = Instantiate(mat);
		
		if(startTexturePath != null && startTexturePath.Length > 0)
			SetTexture(startTexturePath);
		
		LUAScript.instance.SetVariable(luaVariable, this);
	}

	public void SetTexture(string texturePath)
	{
		mat.mainTexture = Resources.Load<Texture>("Textures/" + texturePath);
		textureRenderer.material = mat;
		Debug.Log(mat.mainTexture);
	}
}
