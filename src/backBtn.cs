/*
 * Pressing Escape at any time loads the scene with build index 0.
 */
using UnityEngine;

public class backBtn : MonoBehaviour
{
	private void Update()
	{
		if (Input.GetKeyDown("escape"))
		{
			Application.LoadLevel(0);
		}
	}
}
