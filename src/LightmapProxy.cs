using System.Collections.Generic;
using UnityEngine;
 
/// This script is used by each item that brings its own lightmap textures
/// It's attached to the root gameObject of the item
public class LightmapProxy : MonoBehaviour {
	public Texture2D content; // the lightmap texture this proxy provides
	public GameObject sceneRootGameObject; // the root object whose lightmaps are applied on start
	public int mapIndex = -1; // the index of this lightmap
 
	private void Start() {
		Debug.Log("[DEBUG] LEVEL STARTED! ");
		ApplyLightmaps(sceneRootGameObject);
	}
 
	/// ApplyLightmaps - adds the lightmaps of all proxies on the owner to the active lightmaps.
	/// It's a little over complicated because it has to redo the indexes incase some of the textures in the 
	/// lightmap array were removed.
	public static void ApplyLightmaps(GameObject owner) {
		Debug.Log("[DEBUG] APPLYING LIGHTMAPS! ");
		// first pull all the lightmaps from the LightmapProxy that has data
		List<Texture2D> allLightmaps = new List<Texture2D>();
		LightmapProxy[] proxies = owner.GetComponents<LightmapProxy>(); 
		foreach (LightmapProxy proxy in proxies) {
			// A proxy without content is skipped, so a second ApplyLightmaps call on the same
			// owner adds nothing from proxies already applied.
			if (proxy.content == null) continue;
			if (proxy.mapIndex < 0) continue;
			while (allLightmaps.Count <= proxy.mapIndex) allLightmaps.Add(null);
			allLightmaps[proxy.mapIndex] = proxy.content;
			// Clearing content makes each texture get appended only once, even if Start runs on
			// several proxies sharing one owner.
			proxy.content = null;
		}
		Debug.Log("LightmapProxy.ApplyLightmaps found " + allLightmaps.Count + " maps, there are currently " + LightmapSettings.lightmaps.Length + " already active.");
		if (allLightmaps.Count <= 0) return;
 
		// save some info before expanding the array
		int oldLength = LightmapSettings.lightmaps.Length;
 
		// create the data arrays
		LightmapData[] allData = new LightmapData[oldLength + allLightmaps.Count]; 
		// copy the existing lightmaps to the new array
		for (int i = 0; i < oldLength; i++) {
			allData[i] = LightmapSettings.lightmaps[i];
		}
		// add the new lightmaps
		for (int i = 0; i < allLightmaps.Count; i++) {
			allData[oldLength + i] = new LightmapData {lightmapFar = allLightmaps[i]};
		}
		// The array is assigned whole; editing elements of the returned copy would not change the
		// active lightmaps.
		LightmapSettings.lightmaps = allData;
 
		// adjust the indexes of the new objects to account for the fact that they have new index numbers
		Renderer[] rends = owner.GetComponentsInChildren<Renderer>(true);
		foreach (Renderer rend in rends) {
			if (rend.lightmapIndex > -1) {
				// Renderers keep their baked index and are shifted past the old maps: with 3
				// active maps, index 1 becomes 4. Renderers with -1 use no lightmap and stay
				// untouched.
				rend.lightmapIndex += oldLength;
			}
		}
	}
}
