/*
 * Sets up one of eighteen stages from MadLevelManager.MadLevel.arguments. Start maps argument "Cn"
 * to level n and moves PlayerCar to Location[n-1], then deactivates all eighteen target and cone
 * objects. From then on, Update switches on only the pair at index level-1, every frame. For
 * example, "C5" gives level 5, puts the car at Location[4], and shows targetObject[4] and
 * conesObject[4].
 */
using UnityEngine;

public class SetCarLocation : MonoBehaviour
{
	public Transform PlayerCar;

	/// <summary>
	/// Indexed by level minus one, so it needs an entry for the highest argument used or Start
	/// throws.
	/// </summary>
	public Transform[] Location;

	/// <summary>
	/// Parallel to conesObject, and both need at least 18 entries, because Start's loop touches
	/// indices 0 to 17 whatever the level.
	/// </summary>
	public GameObject[] targetObject;

	public GameObject[] conesObject;

	/// <summary>
	/// Public, so its Inspector value stays when no argument matches, and the car then stays where
	/// it was placed.
	/// </summary>
	public int level;

	private void Start()
	{
		// Independent, exact, case-sensitive string checks mean at most one branch runs. Anything
		// else, such as "c1" or "C19", leaves level and the car unchanged.
		if (MadLevelManager.MadLevel.arguments == "C1")
		{
			level = 1;
			PlayerCar.transform.position = Location[0].transform.position;
		}
		if (MadLevelManager.MadLevel.arguments == "C2")
		{
			level = 2;
			PlayerCar.transform.position = Location[1].transform.position;
		}
		if (MadLevelManager.MadLevel.arguments == "C3")
		{
			level = 3;
			PlayerCar.transform.position = Location[2].transform.position;
		}
		if (MadLevelManager.MadLevel.arguments == "C4")
		{
			level = 4;
			PlayerCar.transform.position = Location[3].transform.position;
		}
		if (MadLevelManager.MadLevel.arguments == "C5")
		{
			level = 5;
			PlayerCar.transform.position = Location[4].transform.position;
		}
		if (MadLevelManager.MadLevel.arguments == "C6")
		{
			level = 6;
			PlayerCar.transform.position = Location[5].transform.position;
		}
		if (MadLevelManager.MadLevel.arguments == "C7")
		{
			level = 7;
			PlayerCar.transform.position = Location[6].transform.position;
		}
		if (MadLevelManager.MadLevel.arguments == "C8")
		{
			level = 8;
			PlayerCar.transform.position = Location[7].transform.position;
		}
		if (MadLevelManager.MadLevel.arguments == "C9")
		{
			level = 9;
			PlayerCar.transform.position = Location[8].transform.position;
		}
		if (MadLevelManager.MadLevel.arguments == "C10")
		{
			level = 10;
			PlayerCar.transform.position = Location[9].transform.position;
		}
		if (MadLevelManager.MadLevel.arguments == "C11")
		{
			level = 11;
			PlayerCar.transform.position = Location[10].transform.position;
		}
		if (MadLevelManager.MadLevel.arguments == "C12")
		{
			level = 12;
			PlayerCar.transform.position = Location[11].transform.position;
		}
		if (MadLevelManager.MadLevel.arguments == "C13")
		{
			level = 13;
			PlayerCar.transform.position = Location[12].transform.position;
		}
		if (MadLevelManager.MadLevel.arguments == "C14")
		{
			level = 14;
			PlayerCar.transform.position = Location[13].transform.position;
		}
		if (MadLevelManager.MadLevel.arguments == "C15")
		{
			level = 15;
			PlayerCar.transform.position = Location[14].transform.position;
		}
		if (MadLevelManager.MadLevel.arguments == "C16")
		{
			level = 16;
			PlayerCar.transform.position = Location[15].transform.position;
		}
		if (MadLevelManager.MadLevel.arguments == "C17")
		{
			level = 17;
			PlayerCar.transform.position = Location[16].transform.position;
		}
		if (MadLevelManager.MadLevel.arguments == "C18")
		{
			level = 18;
			PlayerCar.transform.position = Location[17].transform.position;
		}
		// Hiding comes after the placement step, and Update re-enables the chosen pair on the
		// first frame, so only that stage's objects are visible.
		for (int i = 0; i < 18; i++)
		{
			targetObject[i].SetActive(false);
			conesObject[i].SetActive(false);
		}
	}

	private void Update()
	{
		// Reactivating every frame turns the current pair back on if anything switches it off. A
		// level outside 1 to 18 shows none.
		if (level == 1)
		{
			targetObject[0].SetActive(true);
			conesObject[0].SetActive(true);
		}
		if (level == 2)
		{
			targetObject[1].SetActive(true);
			conesObject[1].SetActive(true);
		}
		if (level == 3)
		{
			targetObject[2].SetActive(true);
			conesObject[2].SetActive(true);
		}
		if (level == 4)
		{
			targetObject[3].SetActive(true);
			conesObject[3].SetActive(true);
		}
		if (level == 5)
		{
			targetObject[4].SetActive(true);
			conesObject[4].SetActive(true);
		}
		if (level == 6)
		{
			targetObject[5].SetActive(true);
			conesObject[5].SetActive(true);
		}
		if (level == 7)
		{
			targetObject[6].SetActive(true);
			conesObject[6].SetActive(true);
		}
		if (level == 8)
		{
			targetObject[7].SetActive(true);
			conesObject[7].SetActive(true);
		}
		if (level == 9)
		{
			targetObject[8].SetActive(true);
			conesObject[8].SetActive(true);
		}
		if (level == 10)
		{
			targetObject[9].SetActive(true);
			conesObject[9].SetActive(true);
		}
		if (level == 11)
		{
			targetObject[10].SetActive(true);
			conesObject[10].SetActive(true);
		}
		if (level == 12)
		{
			targetObject[11].SetActive(true);
			conesObject[11].SetActive(true);
		}
		if (level == 13)
		{
			targetObject[12].SetActive(true);
			conesObject[12].SetActive(true);
		}
		if (level == 14)
		{
			targetObject[13].SetActive(true);
			conesObject[13].SetActive(true);
		}
		if (level == 15)
		{
			targetObject[14].SetActive(true);
			conesObject[14].SetActive(true);
		}
		if (level == 16)
		{
			targetObject[15].SetActive(true);
			conesObject[15].SetActive(true);
		}
		if (level == 17)
		{
			targetObject[16].SetActive(true);
			conesObject[16].SetActive(true);
		}
		if (level == 18)
		{
			targetObject[17].SetActive(true);
			conesObject[17].SetActive(true);
		}
	}
}
