/*
 * On a click, reloads the scene if restart is showing; if next-level is showing, it first raises
 * the level.
 */
using UnityEngine;

public class OnClickedObject : MonoBehaviour {
	public GameObject restart;
	public GameObject nextlevel;
	void Update () 
	{
		if (Input.GetMouseButtonDown(0)) 
		{
			if(restart.activeSelf){
				Application.LoadLevel(Application.loadedLevel);
			}
			if (nextlevel.activeSelf){
				FillerBallSpawner.level++;
				Application.LoadLevel(Application.loadedLevel);
			}
		}
	}
}
