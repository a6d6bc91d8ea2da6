using UnityEngine;

/// <summary>
/// Holds two sprites apart for a pause, then slides both toward this object.
/// </summary>
public class ComeTogether : MonoBehaviour {

	public float speed = 2f; // Speed
	public float pause = .25f; // Pause time ( time when sprites wait )
	public GameObject Sprite01, Sprite02; // The sprites of make up us little man

	private float pauseTimer; // Timer
	private bool isPaused = true; 

	private Vector3 sprite01InitPosition;
	private Vector3 sprite02InitPosition;

	//=====================================================================================================
	void Awake()
	{
		sprite01InitPosition = Sprite01.transform.localPosition;
		sprite02InitPosition = Sprite02.transform.localPosition;
	}

	//=====================================================================================================
	void OnEnable(){

			pauseTimer = 0f;
			isPaused = true;

			// Restores the positions captured in Awake, so every enable replays the merge from the
			// start.
			Sprite01.transform.localPosition = sprite01InitPosition;
			Sprite02.transform.localPosition = sprite02InitPosition;
	}

	void OnDisable(){

	}

	//=====================================================================================================
	// Update is called once per frame
	void Update () {

		if (isPaused) {
			// Make a break to unify groups
			pauseTimer += Time.deltaTime;
			if (pauseTimer >= pause) {
				isPaused = false;
			}
		} else {

			// Move sprites
			float movement = speed * Time.deltaTime;
			// MoveTowards never overshoots, so the sprites stop on the target; speed 2 covers 0.2
			// units in 0.1 seconds.
			Sprite01.transform.localPosition = Vector3.MoveTowards (Sprite01.transform.localPosition, transform.localPosition, movement);
			Sprite02.transform.localPosition = Vector3.MoveTowards (Sprite02.transform.localPosition, transform.localPosition, movement);
		}
		
	}
}
