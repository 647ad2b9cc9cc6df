// Small working replacement of the standard-asset image-effect helpers (ImageEffectBase, ImageEffects).
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
	public Shader shader;
	Material m_Material;

	/// <summary>
	/// Created on first use with no check of the shader; Unity's standard ImageEffectBase disables
	/// itself in Start when the shader is missing or unsupported.
	/// </summary>
	protected Material material => m_Material ?? (m_Material = new Material(shader));
}

public static class ImageEffects
{
	public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
	{
		material.values["angle"] = angle;
		material.values["center"] = center;
		material.values["radius"] = radius;
		Graphics.Blit(source, destination, material);
	}
}
