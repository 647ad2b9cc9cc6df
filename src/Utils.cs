/*
 * Scales layout values from an 800x480 reference to the current screen size.
 */
using UnityEngine;

public class Utils
{
	public static float getX(float valX)
	{
		// The *100/100 cancels out, so 400 on a 1280-wide screen gives 640.
		return valX / 800f * 100f / 100f * Screen.width;
	}

	public static float getY(float valY)
	{
		return valY / 480f * 100f / 100f * Screen.height;
	}

	public bool isBackKeyPressed()
	{
		return Input.GetKeyDown("escape");
	}

	public static float percX(float valX)
	{
		return valX / 800f * 100f / 100f * Screen.width;
	}

	public static float percY(float valY)
	{
		return valY / 480f * 100f / 100f * Screen.height;
	}
}
