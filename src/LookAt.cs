/*
 * Turns this object every frame to face one of the target transforms, chosen by the level argument
 * string. "P1" faces target[0], "P2" faces target[1], and so on up to "P10" and target[9]; any
 * other argument leaves the rotation as it is.
 */
using UnityEngine;

public class LookAt : MonoBehaviour
{
    /// <summary>
    /// Indexed by stage number minus one, so it needs at least as many entries as the highest "P"
    /// argument used; otherwise Update throws IndexOutOfRangeException.
    /// </summary>
    public Transform[] target;

    void Start ()
    {

    }
    void Update ()
    {
        if (MadLevelManager.MadLevel.arguments == "P1")
        {
            transform.LookAt(target[0]);
        }
        if (MadLevelManager.MadLevel.arguments == "P2")
        {
            transform.LookAt(target[1]);
        }
        if (MadLevelManager.MadLevel.arguments == "P3")
        {
            transform.LookAt(target[2]);
        }
        if (MadLevelManager.MadLevel.arguments == "P4")
        {
            transform.LookAt(target[3]);
        }
        if (MadLevelManager.MadLevel.arguments == "P5")
        {
            transform.LookAt(target[4]);
        }
        if (MadLevelManager.MadLevel.arguments == "P6")
        {
            transform.LookAt(target[5]);
        }
        if (MadLevelManager.MadLevel.arguments == "P7")
        {
            transform.LookAt(target[6]);
        }
        if (MadLevelManager.MadLevel.arguments == "P8")
        {
            transform.LookAt(target[7]);
        }
        if (MadLevelManager.MadLevel.arguments == "P9")
        {
            transform.LookAt(target[8]);
        }
        if (MadLevelManager.MadLevel.arguments == "P10")
        {
            transform.LookAt(target[9]);
        }
    }
}
