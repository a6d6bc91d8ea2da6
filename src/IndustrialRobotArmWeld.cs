using UnityEngine;

public class IndustrialRobotArmWeld : MonoBehaviour
{
	public GameObject VFX_Spark;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	private void Spark_VFX()
	{
		// VFX_Spark needs a ParticleSystem on itself; children are not searched.
		VFX_Spark.transform.GetComponent<ParticleSystem>().Play();
	}
}
