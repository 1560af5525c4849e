namespace Borealis
{
    [BTNodeClass(NodeType.Decorator)]
	public class L_IsPlayerWithinLOS2 : BehaviourNode
	{
		// LOS properties
		public float maxViewDistance = 28f;          // Max sight range
		public float viewAngle = 90f;				// Cone angle in degrees
		     

		public int detectionLayers = 98304;				// Set to Player & Environment layer

		// Assignable per instance
		public int layerMask;
		public GameObject playerEntity;

		public float waitDuration = 3.0f; // Maximum time for the Gnome to wait in LOS
		public float waitTimer;

		public float knockbackDelay = 2f;
		private float knockbackTimer = 0f;

		public L_IsPlayerWithinLOS2()
		{
			// Looked up by layer index 15 in OnEnter.
			layerMask = 15; // Player layer
		}

		protected override void OnEnter()
		{
			// Retrieve the player entity
			var playerEntities = GameObject.FindObjectsWithLayerMask(layerMask);
			if (playerEntities != null && playerEntities.Length > 0)
			{
				playerEntity = playerEntities[0];
			}
			else
			{
				Debug.LogWarning("[Decorator LOS] No player found on Enter.");
			}

			base.OnEnter();
		}
		protected override void OnUpdate(float dt, GameObject gameobject)
		{
			////-| Start of KnockBack Section

			// 1) If no valid child node, fail immediately
			if (mChildren.Count == 0 || mChildren[0] == null)
			{
				Debug.LogError("[Decorator LOS] No valid child node assigned! Failing.");
				base.OnFailure();
				return;
			}
			// 2) If the knockback animation is active

			if (base.GetBlackboard().GetValue<bool>("playerKnockbackAnimationBool") == true)
			{
				knockbackTimer += dt;
				if (knockbackTimer >= knockbackDelay)
				{
					base.GetBlackboard().SetValue<bool>("playerKnockbackAnimationBool", false);
					knockbackTimer = 0f;
					// After the delay the flag clears and the node fails once.
					base.OnFailure();
				}
				else
				{
					// Maintaining confusion state
				}
				return;
			}

			////-| End of KnockBack Section

			////-| Raycast for Line of Sight
			// 3) Decorator condition: check LOS
			// This performs the same LOS check as L_IsPlayerWithinLOS
			// playerInLOS is true if the player is within cone & raycast unobstructed

			bool playerInLOS = false;
			var gnomeXform = gameobject.GetComponent<Transform>();
			var playerXform = playerEntity.GetComponent<Transform>();

			Vector3 gnomePos = gnomeXform.position;
			Vector3 playerPos = playerXform.position;
			Vector3 directionToPlayer = playerPos - gnomePos;
			float distToPlayer = directionToPlayer.magnitude;

			if (distToPlayer <= maxViewDistance)
			{
				// Flatten
				directionToPlayer.y = 0f;
				if (directionToPlayer.sqrMagnitude > 1e-12f)
					directionToPlayer = directionToPlayer.normalized;

				// Uses the same negated-forward facing and half-angle cone as the chase leaf.
				Vector3 gnomeForward = -gnomeXform.forward;
				gnomeForward.y = 0f;
				if (gnomeForward.sqrMagnitude > 1e-12f)
					gnomeForward = gnomeForward.normalized;

				float dotVal = Mathf.Clamp(Vector3.Dot(gnomeForward, directionToPlayer), -1f, 1f);
				float angleToPlayer = Mathf.Acos(dotVal) * Mathf.Rad2Deg;

				if (angleToPlayer <= viewAngle / 2f)
				{
					// Cone check success, now raycast to confirm no environment obstruction
					Vector3 rayOrigin = gnomePos;
					Vector3 rayDir = (playerPos - gnomePos).normalized;

					// Ray distance limited to the distance to the player
					RaycastHit hit = default(RaycastHit);
					if (Physics.Raycast(rayOrigin, rayDir, ref hit, distToPlayer, detectionLayers))
					{
						// If we hit the same transform as the player, LOS is confirmed
						if (hit.transform == playerXform)

						{
							playerInLOS = true;
						}
						else
						{
							playerInLOS = false;
						}
					}
				}

			}


			////-| End of Raycast for Line of Sight

			if (playerInLOS)
			{

				base.GetBlackboard().SetValue<bool>("playerInLOS", true);
				// Failure in sight lets the tree move on to the chase branch.
				base.OnFailure();
				return;
			}
			else
			{
				base.GetBlackboard().SetValue<bool>("playerInLOS", false);

			}

			// 4) No LOS, so forward Tick() to child. 
			var child = mChildren[0];
			// The child's result passes up unchanged.
			child.Tick(dt, gameobject);

			// If the child has any state, we convert or pass it up:
			if (child.HasSucceeded())
			{
				// If child is done, we can treat that as success or failure, depends on design
				base.OnSuccess();
			}
			else if (child.HasFailed())
			{
				// Child ended in failure, meaning we want to forcibly become “failed” or treat as success
				base.OnFailure();
			}
			else
			{
				// Child is still running
				base.OnRunning();
			}
		}
		protected override void OnExit()
		{
			base.OnExit();
		}
	}
}
