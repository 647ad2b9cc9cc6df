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
    /// Reacts only to layer 9: the bike hitting this object destroys it.
    /// </summary>
    void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.layer == 9)
        {
            Destroy(gameObject);
        }
    }
}
