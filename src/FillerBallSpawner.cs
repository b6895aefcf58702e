using UnityEngine;
using System;
public class FillerBallSpawner : MonoBehaviour 
{
	public GameObject fillerBall;
	public GameObject fillerBallContainer;
	public GameObject bombBall;
	public GameObject RestartButton;
	public GameObject GameOverText;
	public GameObject NextLevelButton;
	public GameObject Buttons;

	public static float INCREMENT = 0.05f; 
	public static double Task;
	
	public static int level = 2;
	private double width;
	private double height;
	private float r ;	

	private int nr_ball = 20;	
	static bool begin = false;
	
	private float timeleft = 60f;
	public GUIText timeLeftText;
	public GUIText ballLeftText;
	public GUIText livesLeftText;
	public GUIText showscore;
	public static bool canSpawn = true;

	public static GameObject currentBall;
	private int ballScore;
	private int totalScore;

	private bool showads = true;

	void Start () 
	{
		showads = true;
		ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
		ballLeftText.text = "Balls: " + nr_ball;
		timeLeftText.text = "Time: " + Mathf.RoundToInt(timeleft);
		livesLeftText.text = "Lives: " + destroyOthers.livesLeft;
		// The label above still shows the static value left over from the previous scene load.
		destroyOthers.livesLeft = 3;
		RestartButton.SetActive(false);
		GameOverText.SetActive(false);
		NextLevelButton.SetActive(false);
		Buttons.SetActive(false);
		int fontSize = Mathf.RoundToInt(Screen.width / 15f);
		livesLeftText.fontSize  = fontSize ;
		ballLeftText.fontSize =  fontSize;
		timeLeftText.fontSize = fontSize;

		width 	= Mathf.Abs(GameObject.Find("leftEdge").transform.position.x - GameObject.Find("rightEdge").transform.position.x);
		height 	= Mathf.Abs(GameObject.Find("topEdge").transform.position.y - GameObject.Find("botEdge").transform.position.y);
		// The target is 0.7 times the sum of the edge distances. Example: width 10 and height 16
		// give 0.7 * 26 = 18.2.
		Task =  0.7 * (width + height );

	}
	void FixedUpdate(){
		
		if (!begin) {	
			// Reloads the scene once per run, because begin is static and survives the reload.
			Application.LoadLevel(Application.loadedLevel);
			begin = true;
		} 
		
		timeleft -= Time.deltaTime;
		if (timeleft < 0) {
			timeleft = 0;
		}
		timeLeftText.text = "Time: " + Mathf.RoundToInt(timeleft);

		if (FillerBallSpawner.Task <= 0){
			NextLevelButton.SetActive(true);
			Buttons.SetActive(true);
			if(showads){
				Ads.FullScreen();
				showads = false;
			}
			// Adds back this step's deltaTime so the clock stands still while the level is
			// complete.
			timeleft += Time.deltaTime;
			FillerBallSpawner.canSpawn = false;
			// Kept at 3 every step, so lives lost after the target is met have no effect.
			destroyOthers.livesLeft = 3;
		}else{
		livesLeftText.text = "Lives: " + destroyOthers.livesLeft;
		}
	}
	void Update () 
	{
		// Out of balls once the last one is dropped or lost, unless it met the target.
		if(nr_ball <= 0 && !currentBall && Task > 0){
		//we failed
		GameOverText.SetActive(true);
		Buttons.SetActive(true);
		RestartButton.SetActive(true);
			// Any loss sends the next reload back to level 2.
			level = 2;
			showscore.text = "Your Score is: " + totalScore;
			if(showads){
				Ads.FullScreen();
				showads = false;
			}
		return;            // game over take the filler ball spawning to a halt.
		}
		if(timeleft <= 0){
		//we failed
		GameOverText.SetActive(true);
		Buttons.SetActive(true);
		RestartButton.SetActive(true);
		showscore.text = "Your Score is: " + totalScore;	
		level = 2;
			if(showads){
				Ads.FullScreen();
				showads = false;
			}
		return;            // game over take the filler ball spawning to a halt.
		}
		if(destroyOthers.livesLeft <= 0){
		//we failed
		GameOverText.SetActive(true);
		Buttons.SetActive(true);
		RestartButton.SetActive(true);
		showscore.text = "Your Score is: " + totalScore;
		level = 2;
			if(showads){
				Ads.FullScreen();
				showads = false;
			}
		return;            // game over take the filler ball spawning to a halt.
		}
		
		if (Input.GetMouseButton(0)&& !GameOverText.activeSelf && canSpawn) {
			// The user has clicked
			if( Input.mousePosition.y < Screen.height - 0.1 * Screen.height){ 
				if(nr_ball >= 0 && timeleft > 0){
					ballLeftText.text = "Balls: " + nr_ball;
					if (!currentBall) {
						// So we don't have a ball on screen yet so spawn the new one.
						if(level <6){
							currentBall = spawnFillerBall();
						}else{
							currentBall = spawnBombBall();
						}
					}	
					else if(currentBall && currentBall.GetComponent<Filler>().canGrow){
						Vector3 theScale = currentBall.transform.localScale;
						theScale.x += INCREMENT;
						theScale.y += INCREMENT;
						currentBall.transform.localScale = theScale;
					}
				}
			}
		}
		if (Input.GetMouseButtonUp(0) && !GameOverText.activeSelf){
			canSpawn = true;
			if(nr_ball >=0 && currentBall){
				// Let the ball fall. 
				currentBall.rigidbody2D.gravityScale = 1;
				r = currentBall.renderer.bounds.size.x/2f; 
				// Takes a third of the circle area from the target. Example: r = 0.5 gives 3.14 *
				// 0.25 / 3 ≈ 0.26.
				Task -= 3.14 * r * r / 3.0;
				// The same amount times 100, rounded, becomes score; r = 0.5 gives 26.
				ballScore = Mathf.RoundToInt(3.14f * r * r / 3.0f * 100);
				totalScore += ballScore;
			}
			// Cleared even when no ball was dropped, so the next press spawns a fresh ball.
			currentBall = null;
		}			
	}
	GameObject spawnFillerBall()
	{
		Vector3 clickPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// Set up spawn position o near where click occured with z = 0.
		clickPoint.z = 0;
		GameObject fillerBall = (GameObject)Instantiate(this.fillerBall, clickPoint, Quaternion.identity);

		// and the container is the parent of the new object.       
		fillerBall.transform.parent = fillerBallContainer.transform;
		nr_ball--;
		return fillerBall;
	}
	GameObject spawnBombBall()
	{
		Vector3 clickPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// Set up spawn position o near where click occured with z = 0.
		clickPoint.z = 0;

		GameObject bombBall = (GameObject)Instantiate(this.bombBall, clickPoint, Quaternion.identity);
		// Only the x and y of a random rotation are kept, with z and w set to zero.
		bombBall.transform.rotation = new Quaternion(UnityEngine.Random.rotation.x,UnityEngine.Random.rotation.y,0,0);
		bombBall.transform.parent = fillerBallContainer.transform;
		nr_ball--;
		return bombBall;
	}
}
