/*
 * Spawns a copy of a given effect prefab and destroys it two seconds later.
 */
using UnityEngine;

public class SpawnVFX : MonoBehaviour 
{
	void Start () 
    {
	}

	

    void SpawnEffect(GameObject vfx)
    {
		
		var effectLifetime = 2;
		var newEffect = Instantiate(vfx);
		Destroy(newEffect, effectLifetime);
    }

	
}
