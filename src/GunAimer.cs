using UnityEngine;

/// <summary>
/// Tuning values for gun aiming; Start and Update are empty, so nothing here reads them yet.
/// </summary>
public class GunAimer : MonoBehaviour {

	public Transform GunAimJoint;
	public GameObject RobotPrefab; 

	public float GunAimDereesOfFreedom = 20;
	public float GunAimReturnSmooth = 2;

	// Use this for initialization
	void Start () {

		
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
}
