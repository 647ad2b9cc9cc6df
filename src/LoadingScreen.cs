/*
 * Keeps one texture alive across scene loads. show() turns it on, and Update turns it off again on
 * any frame where no level is loading.
 */
using System;
using UnityEngine;

public class LoadingScreen : MonoBehaviour
{
	public Texture2D texture;

	private static LoadingScreen instance;

	private void Awake()
	{
		if (instance)
		{
			// A later copy deletes itself and hides the surviving instance's texture.
			UnityEngine.Object.Destroy(base.gameObject);
			hide();
		}
		else
		{
			instance = this;
			base.gameObject.AddComponent<GUITexture>().enabled = false;
			base.guiTexture.texture = texture;
			base.transform.position = new Vector3(0.5f, 0.5f, 1f);
			UnityEngine.Object.DontDestroyOnLoad(this);
		}
	}

	public static void show()
	{
		if (InstanceExists())
		{
			instance.guiTexture.enabled = true;
		}
	}

	private void Update()
	{
		if (!Application.isLoadingLevel)
		{
			hide();
		}
	}

	public static void hide()
	{
		if (InstanceExists())
		{
			instance.guiTexture.enabled = false;
		}
	}

	private static bool InstanceExists()
	{
		if (!instance)
		{
			return false;
		}
		return true;
	}
}
