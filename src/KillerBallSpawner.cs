/*
 * Scatters killer balls at random positions when the scene starts, one per current level, all
 * parented under a container.
 */
using UnityEngine;

public class KillerBallSpawner : MonoBehaviour {

	public GameObject	killerBall;
	public GameObject	killerBallContainer;

	private float		width;
	private float		height;
	/// <summary>
	/// Read once when the component is created, so a level change only takes effect after the scene
	/// reloads.
	/// </summary>
	private int killerBalls = FillerBallSpawner.level;
	// Use this for initialization
	void Start () {
		width 	= Mathf.Abs(GameObject.Find("leftEdge").transform.position.x - GameObject.Find("rightEdge").transform.position.x);
		height 	= Mathf.Abs(GameObject.Find("topEdge").transform.position.y - GameObject.Find("botEdge").transform.position.y);

		// Trimmed by one extent, so the halved ranges keep centres half an extent in from each
		// end.
		width -= killerBall.renderer.bounds.extents.x;
		height -= killerBall.renderer.bounds.extents.y;

		spawnKillerBalls();

	}
	void spawnKillerBalls(){
		int i;

		for (i = 0; i < killerBalls; i++) {
			GameObject	spawnObject;
			spawnObject 	= 	(GameObject)Instantiate(killerBall, new Vector3(Random.Range(-width/2f, width/2f), Random.Range(-height/2, (height/2) - 1)), Quaternion.identity);
			spawnObject.transform.parent 	= killerBallContainer.transform;
		}
	
	}

}
