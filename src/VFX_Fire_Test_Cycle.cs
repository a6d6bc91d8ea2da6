using UnityEngine;
using BridaFen.Common;
using ThriftMasterData;
using System.Linq;

/// <summary>
/// Test rig: FireBullet sends one projectile from Gun to Strike, and Update spawns the hit effects
/// when it arrives.
/// </summary>
public class VFX_Fire_Test_Cycle : MonoBehaviour {

	[Tooltip("The VFX Prefab to test for the muzzle flash. Spawns at the GUN gameObject location.")]
	public GameObject MuzzleFlashVFX;
	[Tooltip("The prefab to use as the mesh for the projectile. Must have mesh even if invisible")]
	public GameObject ProjectileMesh;
    [Tooltip("The VFX prefab to use as the trail/tracer for the projectile.")]
    public GameObject ProjectileTrail;
	[Tooltip("The VFX prefab to use as the impact for the projectile.")]
	public GameObject ImpactVFX;
	[Tooltip("The VFX prefab to use as the initial Affected VFX on the entity being hit.")]
	public GameObject AffectedVFX;
    [Tooltip("The VFX prefab to use as the (D)amage (O)ver (T)ime on the entity being hit.")]
    public GameObject AffectedVFX_DOT;
    [Tooltip("The location of the Gun barrel. This is the gameObject transform where muzzle flashes and bullets spawn from.")]
	public Transform Gun;
	[Tooltip("The location of the VFX Strike. This is the gameObject transform simulating the strike impact location.")]
	public Transform Strike;
	[Tooltip("The speed of the projectile.")]
	public float ProjectileSpeed = 100;
    [Tooltip("Lifetime.")]
    public float AffectedVFX_DOT_Timer = 1f;


    //Active projectile & trail
    private GameObject ActiveProjectile;
    /// <summary>
    /// Only one projectile and trail are tracked; each FireBullet call overwrites both fields.
    /// </summary>
    private GameObject ActiveProjectileTrail;


    void Start () {
		
	}
	

	

	void Update () {

        //Handle ActiveProjectile movement
        //--------------------------------------------
        if (ActiveProjectile != null)
        {
            float movement = ProjectileSpeed * Time.deltaTime;
            // Strike must be assigned while a projectile is in flight. MoveTowards never
            // overshoots, so the projectile ends exactly on Strike.
            ActiveProjectile.transform.position = Vector3.MoveTowards(ActiveProjectile.transform.position, Strike.transform.position, movement);
        }

        //Check if ActiveProjectile has hit the strike position.
        //--------------------------------------------
        if (ActiveProjectile != null)
        {
            // Movement stops on the target and the distance reaches zero, so the 0.2 threshold is
            // met on arrival.
            if (Vector3.Distance(ActiveProjectile.transform.position, Strike.transform.position) < 0.2f)
            {

                //Remove and detach active trail
                //--------------------------------------------
                if (ActiveProjectileTrail != null)
                {
                    // The trail gets five seconds before destruction so its particles can finish.
                    removeVFX(ActiveProjectileTrail, 5f);
                }

				//Play ImpactVFX at strike position
				//--------------------------------------------
				if (ImpactVFX != null && Strike != null)
				{
					//Create impact
					GameObject _impactVFX = Instantiate(ImpactVFX, Strike.position, Strike.rotation) as GameObject;
					//Attach the impact to the strike, so that it moves with it.
					_impactVFX.transform.SetParent(Strike.transform);
					//Get the particle system nested inside the impact prefab.
					var ps = _impactVFX.GetComponentInChildren<ParticleSystem>();
					//Ultimately play it.
					ps.Play();
					// Parented to Strike so it follows the target, and destroyed after two
					// seconds. Each prefab must contain a ParticleSystem, or Play throws.
					Destroy(_impactVFX, 2);
				}

				//Play AffectedVFX
				//--------------------------------------------
				if (AffectedVFX != null && Strike != null)
				{
					GameObject _affectedVFX = Instantiate(AffectedVFX, Strike.position, Strike.rotation) as GameObject;
					_affectedVFX.transform.SetParent(Strike.transform);
					var ps = _affectedVFX.GetComponentInChildren<ParticleSystem>();
					ps.Play();
				}

				//Play AffectedVFX_DOT
				//--------------------------------------------
				if (AffectedVFX_DOT != null && Strike != null)
				{
					GameObject _affectedVFX_DOT = Instantiate(AffectedVFX_DOT, Strike.position, Strike.rotation) as GameObject;
					_affectedVFX_DOT.transform.SetParent(Strike.transform);
					var ps = _affectedVFX_DOT.GetComponentInChildren<ParticleSystem>();
					ps.Play();
					// Lasts AffectedVFX_DOT_Timer seconds, one by default.
					Destroy(_affectedVFX_DOT, AffectedVFX_DOT_Timer);
				}
                //Destroy active projectile
                //--------------------------------------------
				Destroy(ActiveProjectile);
            }
        }
    }





    //Main method. Fires the bullet and creates all of the dependent VFX.
	public void FireBullet()
	{
        Debug.Log("VFX Test Fire Cyle!");


        //Play muzzleflash VFX
        //--------------------------------------------
		if (MuzzleFlashVFX != null && Gun != null)
		{
			//Create muzzle flash
			GameObject _MuzzleFlashVFX = Instantiate(MuzzleFlashVFX, Gun.position, Gun.rotation) as GameObject;
			//Attach the flash to the gun, so that it moves with it and can spin around its axis.
			_MuzzleFlashVFX.transform.SetParent(Gun.transform);
			//Get the particle system nested inside the muzzle flash prefab.
			var ps = _MuzzleFlashVFX.GetComponentInChildren<ParticleSystem>();
			//Ultimately play it. The proper way since effects are attached to gun.
			ps.Play();
			// The flash is parented to Gun and removed after one second.
			Destroy(_MuzzleFlashVFX, 1);
		}

        //Spawn projectile Mesh
        //--------------------------------------------
		if (ProjectileMesh != null && Gun != null)
		{
            
            //When the mesh is instantiate. Don't attach to gun, we are going to direct it individually
            //so that we can have a gradual yet precise projectile hit.
            ActiveProjectile = Instantiate(ProjectileMesh, Gun.position, Gun.rotation) as GameObject;

        }

        //Spawn projectile VFX Trail - child active projectile mesh
        //--------------------------------------------
        if (ProjectileMesh != null && ProjectileTrail != null)
        {
            // Created at the projectile's position, not Gun's, and parented to the projectile so
            // it follows the mesh.
            ActiveProjectileTrail = Instantiate(ProjectileTrail, ActiveProjectile.transform.position, ActiveProjectile.transform.rotation) as GameObject;
            //Keep player but attach to mesh. This way it follows as it moves along. 
            ActiveProjectileTrail.transform.parent = ActiveProjectile.transform;


        }
	}



    //Removes the particle system but lets the final particles finish.
    private void removeVFX(GameObject theEffect, float VFXburnOffDelay)
    {
        // The delayed destroy is queued first; matching systems then stop looping and detach, so
        // they are not removed with the effect.
        Destroy(theEffect, VFXburnOffDelay);
        theEffect.transform.parent = null;
        ParticleSystem[] EffectParticleSystems = theEffect.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem eachEffectParticle in EffectParticleSystems)
        {
            eachEffectParticle.loop = false;
        }

        // The effect itself is detached and stops looping; systems found both under this
        // component's transform and inside the effect are also detached individually.
        ParticleSystem[] childParticles = transform.GetComponentsInChildren<ParticleSystem>();
        if (childParticles.Length > 0)
        {
            foreach (ParticleSystem eachChildParticle in childParticles)//loop through all the child systems
            {
                foreach (ParticleSystem eachEffectParticle in EffectParticleSystems)//loop through the effect's systems and compare
                {
                    if (eachChildParticle == eachEffectParticle)//find a match
                    {
                        eachChildParticle.loop = false;
                        eachChildParticle.transform.parent = null;
                        
                    }
                }
                
            }
        }
    }


}
