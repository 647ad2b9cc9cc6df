/*
 * Deactivates its own object when a collision begins with an object on layer 10.
 */
using UnityEngine;

public class level : MonoBehaviour
{
  	LookAt look;
	void Start()
	{
		look = FindObjectOfType(typeof(LookAt)) as LookAt;
    }

	void Update()
	{
    }

		void OnCollisionEnter(Collision other)
		{
			if (other.gameObject.layer == 10)
			{
				gameObject.SetActive(false);
			}
		}
}
