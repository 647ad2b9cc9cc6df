using UnityEngine;

public class fall : MonoBehaviour {

	/// <summary>
	/// Set once in Start, so a gameplay object must already exist in the scene.
	/// </summary>
	private gameplay gameObj; //  gain access to movement script variables and such

	// Use this for initialization

	void Start () {
		// Reference the UI object in the game ie.. canvas point.. using findObjectof type
		gameObj = FindObjectOfType(typeof(gameplay)) as gameplay;

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// whenever the player's transform collides with an object
	void OnCollisionEnter(Collision col){
		if(col.gameObject.tag == "Grass"){
			// display failed menu
			gameObj.failed.enabled = true;
			// stop playing the music background
			gameObj.audio.Stop ();
			// stop the game time from going on forever ::
			Time.timeScale = 0;
		}
	}
	// detects if any traffic cars trigger a collision with the players proximity
	void OnTriggerEnter(Collider col) {
		// Traffic cars only arrive here if one of the two colliders is a trigger.
		if(col.gameObject.tag == "TrafficCar"){
			// display failed menu
			gameObj.failed.enabled = true;
			gameObj.audio.Stop ();
			Debug.Log ("Trigger");
			// Zero stops physics and scaled time until it is set back.
			Time.timeScale = 0;
		}
	}
}
