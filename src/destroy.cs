using UnityEngine;

public class destroy : MonoBehaviour
{
 	void Start () 
    {
	}
	void Update () 
    {
	}
    /// <summary>
    /// Reacts only to layer 9; the branch is empty, so contact has no effect.
    /// </summary>
    void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.layer == 9)
        {
        }
    }
}
