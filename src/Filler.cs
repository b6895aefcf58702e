/*
 * Growth flag the spawner reads, cleared on touching anything not tagged killer.
 */
using UnityEngine;

public class Filler : MonoBehaviour {

	[HideInInspector]
	public bool canGrow;	
	void Start () {
		canGrow = true;
	}
	void OnCollisionEnter2D(Collision2D other){
		if(other.gameObject.tag != "killer"){
			canGrow = false;
		}
	}
}
