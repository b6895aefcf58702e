/*
 * Gives a ball a random speed from 3 to 6 and rescales its velocity to that speed every frame.
 */
using UnityEngine;

public class ballMove : MonoBehaviour {
	
	private float BALL_SPEED = 3f;
	
	void Start () {
		BALL_SPEED  = UnityEngine.Random.Range(3f, 6f);
		rigidbody2D.velocity = new Vector2(BALL_SPEED, BALL_SPEED);
		gameObject.transform.rotation = new Quaternion(UnityEngine.Random.rotation.x,UnityEngine.Random.rotation.y,0,0);
	}

	void Update () {
		rigidbody2D.velocity = rigidbody2D.velocity.normalized * BALL_SPEED;
	}
}
