/*
 * Walks the object toward target while trig is true and passes walk and idle to the Animator;
 * coming within 2 units of other, or a layer-9 trigger, clears trig and stops it.
 */
using UnityEngine;

public class animateCharacter : MonoBehaviour {

	public Animator anim;
	public bool walk;
	public bool idle;
	public Transform target;
	public float speed;
	public bool trig=true;
	public Transform other;

	void Start () {
		anim = GetComponent<Animator> ();
	}

	void Update () {
	
		float dist = Vector3.Distance (other.position, transform.position);

		if (dist < 2f) {
			trig = false;
			walk = false;
			idle = true;
		}


		if (trig == true) {
			walk = true;
			transform.LookAt(target);
			// Scaling by deltaTime makes speed units per second: speed 3 at 60 fps moves 0.05 per
			// frame.
			float step = speed * Time.deltaTime;
			transform.position = Vector3.MoveTowards (transform.position, target.position, step);
		} else {
			idle = true;
		}
		anim.SetBool ("walk",walk);
		anim.SetBool ("Idle",idle);
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.layer == 9) {
			trig = false;
			walk = false;
		}

	}

}
