using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BridaFen.Robocon.Domain;
using BridaFen.Robocon.Domain.Battle;

namespace BridaFen.Robocon.Domain.Battle
{
	public class ObstaclePitOfDeath : MonoBehaviour
	{
		const float FallingRotationalVelocity = 30f;

		Collider		EntryTrigger;
		bool			isFalling;
		// The participants falling now: each falls once, however many of its colliders enter.
		readonly HashSet<BattleParticipant>	falling = new HashSet<BattleParticipant>();
		Vector3			FallGravityWell;
		float			GravitySpeed = 9.8f;

		void Awake()
		{
			EntryTrigger = transform.GetComponent<Collider>();

			// The point the robot falls toward is built from the x and z of the trigger bounds'
			// center and their lowest y.
			FallGravityWell =	new Vector3(EntryTrigger.bounds.center.x, EntryTrigger.bounds.min.y, EntryTrigger.bounds.center.z);
		}

		IEnumerator	FallCoroutine(BattleParticipant participant, Rigidbody rigidBody)
		{
			float startTime = Time.time;

			// freeze rotation around the X and Z axes while falling
			rigidBody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;

			//cache the original fall position to act as a point for the journey length
			Vector3 FallStartPosition = rigidBody.position;

			//define the journey length by the distance between our start position to the middle of the pit.
			float journeyLength = Vector3.Distance(FallStartPosition, FallGravityWell);

			// This runs one step per frame until the body drops below the well's height.
			while(rigidBody.position.y > FallGravityWell.y)
			{
				//vertical velocity based on time passed since fall started *my gravity 9.8
				float vericalVelocity = (Time.time - startTime) * GravitySpeed;

				//journey fraction is velocity divided by length
				float fracJourney = vericalVelocity / journeyLength;

				//project the journey fraction *. X,Z coordinates to interpolate between, using Y as time scale and 0 lerp as the y
				Vector2 GravityWellXZ = Vector2.Lerp(	new Vector2(FallStartPosition.x, FallStartPosition.z),
														new Vector2(FallGravityWell.x, FallGravityWell.z),
														fracJourney
														);
                
				//X and Z will be based off the above lerp, Y will be always be descending
				rigidBody.position = new Vector3(GravityWellXZ.x,
												 rigidBody.position.y - vericalVelocity * Time.deltaTime,
												 GravityWellXZ.y);

				//find the difference between our fall position and the center of the gravity well, and the product of the cross is the desired spin direction.
				Vector3 towardsCenterPit = new Vector3(FallStartPosition.x - FallGravityWell.x, FallStartPosition.y - FallGravityWell.y, FallStartPosition.z - FallGravityWell.z);
				Vector3 crossPitUp = Vector3.Cross(towardsCenterPit.normalized, Vector3.up);			

				//rotate the object based on the angle, axis at its origin with the falling velocity * some factor
				rigidBody.rotation = Quaternion.AngleAxis(vericalVelocity * FallingRotationalVelocity, crossPitUp);

				yield return null;
			}

			// Damage equal to the remaining health, dealt by the participant to itself, removes
			// all of its health.
			HardDamageInfo d = new HardDamageInfo() {
				Source=participant,
				Target=participant,
				BaseDamage=participant.RemainingHealth,
			};
			participant.ReceiveDamage(d);
			falling.Remove(participant);
		}

		void OnTriggerEnter(Collider other)
		{
			// Colliders with no IBodyComponent on their object or its children are ignored. The
			// Rigidbody and Animator are taken from the body's own object.
			IBodyComponent competitor = (IBodyComponent)(other.gameObject.GetComponent(typeof(IBodyComponent)) 
				?? other.gameObject.GetComponentInChildren(typeof(IBodyComponent)));
			if(competitor==null || !falling.Add(competitor.Participant))
			{
				return;
			}
			
			Rigidbody rb = competitor.Root.GetComponent<Rigidbody>();			
			StartCoroutine(FallCoroutine(competitor.Participant, rb));

			//Animation trigger
			competitor.Root.GetComponent<Animator>().SetTrigger("isFalling");
		}
	}
}
