/*
 * Places the arrow object once, when the scene starts, over the marker for the current stage read
 * from the level argument string. Nothing in this class moves it afterwards.
 */
using UnityEngine;

public class PickAndDrop : MonoBehaviour
{
    /// <summary>
    /// Only its position is changed, copied from the chosen marker; its rotation and active state
    /// are left alone.
    /// </summary>
    public GameObject arrow;
    public GameObject drop;
    /// <summary>
    /// Stage markers, of which only the positions are read. "P1" uses pos[0] and "P23" uses
    /// pos[22], so all 23 stages need 23 entries.
    /// </summary>
    public GameObject[] pos;
    public Transform[] loc;
    public GameObject cap;
    /// <summary>
    /// Runs once, so the arrow is placed for the argument in force when the scene loads; for
    /// example, "P12" copies pos[11].transform.position. The strings all differ, so at most one
    /// branch matches, and an argument outside "P1".."P23" (such as "L1") leaves the arrow where
    /// the scene put it.
    /// </summary>
    void Start()
    {
        // Exact, case-sensitive string equality, so "p1" or "P01" match nothing.
        if (MadLevelManager.MadLevel.arguments == "P1")
        {
            arrow.transform.position = pos[0].transform.position;
        }
		if (MadLevelManager.MadLevel.arguments == "P2")
		{
			arrow.transform.position = pos[1].transform.position;
		}
        if (MadLevelManager.MadLevel.arguments == "P3")
        {
            arrow.transform.position = pos[2].transform.position;
        }
        if (MadLevelManager.MadLevel.arguments == "P4")
        {
            arrow.transform.position =  pos[3].transform.position;
        }
        if (MadLevelManager.MadLevel.arguments == "P5")
        {
            arrow.transform.position = pos[4].transform.position;
        }
        if (MadLevelManager.MadLevel.arguments == "P6")
        {
            arrow.transform.position = pos[5].transform.position;
        }
        if (MadLevelManager.MadLevel.arguments == "P7")
        {
            arrow.transform.position = pos[6].transform.position;
        }
        if (MadLevelManager.MadLevel.arguments == "P8")
        {
            arrow.transform.position = pos[7].transform.position;
        }
        if (MadLevelManager.MadLevel.arguments == "P9")
        {
            arrow.transform.position = pos[8].transform.position;
        }
		if (MadLevelManager.MadLevel.arguments == "P10")
		{
			arrow.transform.position = pos[9].transform.position;
		}
        if (MadLevelManager.MadLevel.arguments == "P11")
        {
            arrow.transform.position = pos[10].transform.position;
        }
        if (MadLevelManager.MadLevel.arguments == "P12")
        {
            arrow.transform.position = pos[11].transform.position;
        }
        if (MadLevelManager.MadLevel.arguments == "P13")
        {
            arrow.transform.position = pos[12].transform.position;
        }
        if (MadLevelManager.MadLevel.arguments == "P14")
        {
            arrow.transform.position = pos[13].transform.position;
        }
        if (MadLevelManager.MadLevel.arguments == "P15")
        {
            arrow.transform.position = pos[14].transform.position;
        }
        if (MadLevelManager.MadLevel.arguments == "P16")
        {
            arrow.transform.position = pos[15].transform.position;
        }
        if (MadLevelManager.MadLevel.arguments == "P17")
        {
            arrow.transform.position = pos[16].transform.position;
        }
        if (MadLevelManager.MadLevel.arguments == "P18")
        {
            arrow.transform.position = pos[17].transform.position;
        }
        if (MadLevelManager.MadLevel.arguments == "P19")
        {
            arrow.transform.position = pos[18].transform.position;
        }
        if (MadLevelManager.MadLevel.arguments == "P20")
        {
            arrow.transform.position = pos[19].transform.position;
        }
        if (MadLevelManager.MadLevel.arguments == "P21")
        {
            arrow.transform.position = pos[20].transform.position;
        }
        if (MadLevelManager.MadLevel.arguments == "P22")
        {
            arrow.transform.position = pos[21].transform.position;
        }
        if (MadLevelManager.MadLevel.arguments == "P23")
        {
            arrow.transform.position = pos[22].transform.position;
        }
    }

    void Update()
    {
    }
}
