/*
 * Tints this renderer with one color. A shader whose name contains ColorMask gets the color on all
 * four mask channels; any other shader gets its main color.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class CarColorChanger : MonoBehaviour
{
	MeshRenderer meshRenderer;

	void Awake()
	{
		 meshRenderer = GetComponent<MeshRenderer>();
	}

	// Update is called once per frame
	void Update()
	{
	
	}

	public void SetColor(Color color)
	{
		if (meshRenderer == null)
			return;

		if (meshRenderer.sharedMaterial.shader.name.Contains("ColorMask"))
		{
			// Writing through material rather than sharedMaterial gives this renderer its own
			// material copy, so objects sharing the original keep their color.
			meshRenderer.material.SetColor("_RedColor", color);
			meshRenderer.material.SetColor("_GreenColor", color);
			meshRenderer.material.SetColor("_BlueColor", color);
			meshRenderer.material.SetColor("_AlphaColor", color);
		}
		else
		{
			meshRenderer.material.color = color;
		}
	}
}
