/*
 * Draws a centred menu with PLAY, Level Select and QUIT buttons on every GUI pass while num is
 * true; Start clears num, so nothing shows until it is set.
 */
using UnityEngine;

public class Gui : MonoBehaviour
{
	public GUIStyle style;

	public GUISkin MenuSkin;

	public bool num;

	private void Start()
	{
		this.num = false;
	}

	private void Update()
	{
	}

	private void OnGUI()
	{
		GUI.skin = this.MenuSkin;
		if (this.num)
		{
			// Game time stays frozen for every frame the menu is drawn, until PLAY or Level Select.
			Time.timeScale = 0f;
			// Offsetting by 150 centres the 300x300 box inside the group; on a 1280x720 screen the
			// group starts at (490, 210).
			GUI.BeginGroup(new Rect(Screen.width / 2 - 150, Screen.height / 2 - 150, 800f, 400f));
			GUI.Box(new Rect(0f, 0f, 300f, 300f), "City Car Traffic");
			if (GUI.Button(new Rect(100f, 50f, 100f, 30f), "PLAY"))
			{
				Time.timeScale = 1f;
				Application.LoadLevel("MainLevel");
			}
			if (GUI.Button(new Rect(50f, 100f, 200f, 30f), "Level Select"))
			{
				Time.timeScale = 1f;
				Application.LoadLevel("LevelScreen");
			}
			if (GUI.Button(new Rect(100f, 150f, 100f, 30f), "QUIT"))
			{
				Application.Quit();
			}
			GUI.EndGroup();
		}
	}
}
