using UnityEngine;
using UnityEngine.Rendering;

/// Makes the camera on this object render a depth texture
[ExecuteInEditMode]
public class TurnOnDepthTexture : MonoBehaviour
{   
	/// <summary>
	/// ExecuteInEditMode makes this run in the editor too; it throws if the object has no Camera.
	/// </summary>
	void Start()
    {
        // Turns on depth textures
		transform.GetComponent<Camera>().depthTextureMode = DepthTextureMode.Depth;
    }
	
	void Update()
    {
        
    }
}
