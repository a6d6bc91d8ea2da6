using UnityEngine;

/// <summary>
/// Offset 5 comes from 0.5 units of travel at speed 10 with facing unchanged (dot 1).
/// </summary>
public class TreadScroll : MonoBehaviour
{
	private Renderer rend;
	private Vector3 OrigPos;
	private Vector3 OrigOrientation;
	[Tooltip("this is the speed")] public float scrollSpeed = 10.0f;



	// Use this for initialization
	void Start ()
	{
		rend = GetComponent<Renderer>();
		OrigPos = transform.position;
		OrigOrientation = transform.forward;
	}
	
	// Update is called once per frame
	void Update ()
	{

		//---- Scroll

		Vector3 direction = transform.position - OrigPos;
		float magnitude = direction.magnitude;
		float dot = Vector3.Dot(OrigOrientation, transform.forward);

		// Travel against the facing direction flips the sign.
		if (Vector3.Dot(direction, transform.forward) < 0) { magnitude = -magnitude; }

		float offset = magnitude * scrollSpeed * dot;
		rend.material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
		OrigOrientation = transform.forward;
	}
}
