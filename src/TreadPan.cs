using UnityEngine;

/// <summary>
/// Scrolls the tread textures of the Beetle model to match its movement in the animator.
/// </summary>
public class TreadPan : MonoBehaviour {
	private Material TredMatLeft;
	private Material TredMatRight;
	private RuntimeAnimatorController AnimCon;
	private Animator Animator;

	// Use this for initialization
	void Start () {
		// Sets Animator to the Animator component on the game object 
		Animator = transform.GetComponentInChildren<Animator> ();
		// Retrieves Runtime Animator from  animator
		AnimCon = Animator.runtimeAnimatorController;
		// Checks that our animator matches the "Beetle" model
		if (AnimCon.name == "OC_Beetle") {
			//declares an array for all renderers in the object and its children used to find the tread material in the model
			Renderer[] Renderers = GetComponentsInChildren<Renderer> ();
			//find the corrent materials
			foreach (Renderer renderer in Renderers) {
				// Reading renderer.materials gives instance copies, which is why the names
				// searched for end in " (Instance)".
				foreach (Material material in renderer.materials) {
					if (material.name == "Beetle_Wheel_L_D (Instance)")
						TredMatLeft = material;
					if (material.name == "Beetle_Wheel_R_D (Instance)")
						TredMatRight = material;		
				}
			}
		} else {
			// For any other controller both materials stay null, and Update will fail when it
			// reads them.
			Debug.Log ("Found AnimCon" + AnimCon.name);
		}
	}
	
	// Update is called once per frame
	void Update () {
		//retrieves the current texture offset for the left and right treads
		Vector2 OffsetR = TredMatRight.GetTextureOffset ("_MainTex");
		// Offsets scroll along y by one texture unit per second; negative moves forward, positive
		// moves backward.
		Vector2 OffsetL = TredMatLeft.GetTextureOffset ("_MainTex");

		//if the robot is moving foward (can be found testing the "MoveDirection" animator state)
		//    note: "MoveDirection" is > 0 if forward and < 0 if backward
		if (Animator.GetInteger ("MoveDirection") > 0 && Animator.GetFloat ("SpeedCoefficient") > 0) {
			//debug for verification
			Debug.Log ("Moving Foward");
			// At 60 frames per second one frame subtracts about 0.0167 from the offset.
			float LeftOffsetValue = OffsetL.y + (Time.deltaTime * -1);
			//applies the current offset to the SetTextureOffset equation to store a new value for the offset equal to its previous offset + the time between frames (* -1)
			TredMatLeft.SetTextureOffset ("_MainTex", new Vector2 (0, LeftOffsetValue));
			//Same Operations for Right Tread
			float RightOffsetValue = OffsetR.y + (Time.deltaTime * -1);
			TredMatRight.SetTextureOffset ("_MainTex", new Vector2 (0, RightOffsetValue));
		}
		//same operation as the if statement above but for robot moving backward instead of foward 
		if (Animator.GetInteger ("MoveDirection") < 0 && Animator.GetFloat ("SpeedCoefficient") > 0) {
			Debug.Log ("Moving Backward");
			float LeftOffsetValue = OffsetL.y + (Time.deltaTime);
			TredMatLeft.SetTextureOffset ("_MainTex", new Vector2 (0, LeftOffsetValue));
			float RightOffsetValue = OffsetR.y + (Time.deltaTime);
			TredMatRight.SetTextureOffset ("_MainTex", new Vector2 (0, RightOffsetValue));
		}
		// Turning compares the float exactly with 1 or -1, so values in between never move the
		// treads; here the left tread goes forward and the right back.
		if (Animator.GetInteger ("TurnDirection") != 0 && Animator.GetFloat ("Turning") == 1) {
			Debug.Log ("Moving Right");
			//Moves Left tread foward and Moves Right tread backward 
			float LeftOffsetValue = OffsetL.y + (Time.deltaTime * -1);
			TredMatLeft.SetTextureOffset ("_MainTex", new Vector2 (0, LeftOffsetValue));
			float RightOffsetValue = OffsetR.y + (Time.deltaTime);
			TredMatRight.SetTextureOffset ("_MainTex", new Vector2 (0, RightOffsetValue));
		}

		// A turn of -1 runs the treads opposite to a turn of 1.
		if (Animator.GetInteger ("TurnDirection") != 0 && Animator.GetFloat ("Turning") == -1) {
			Debug.Log ("Moving Left");
			//Moves Right Tread foward and Moves Left Tread Backward
			float LeftOffsetValue = OffsetL.y + (Time.deltaTime);
			TredMatLeft.SetTextureOffset ("_MainTex", new Vector2 (0, LeftOffsetValue));
			float RightOffsetValue = OffsetR.y + (Time.deltaTime * -1);
			TredMatRight.SetTextureOffset ("_MainTex", new Vector2 (0, RightOffsetValue));
		}
	}
}	
