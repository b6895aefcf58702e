/*
 * Removes a filler ball that is still held (gravity 0) on contact, costing a life and blocking
 * spawning until release.
 */
using UnityEngine;

public class destroyOthers : MonoBehaviour {
	public static int livesLeft = 3;
	void OnCollisionEnter2D(Collision2D  other){
		if (other.gameObject.rigidbody2D.gravityScale == 0){//killer or filler
			if(other.gameObject.tag == "filledBall"){
				FillerBallSpawner.canSpawn = false;
				Destroy(other.gameObject);	
				livesLeft--;
			}
		}
	}

}
