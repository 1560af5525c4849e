namespace Borealis
{
    [BTNodeClass(NodeType.Decorator)]
	public class L_IsPlayerWithinLOS : BehaviourNode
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

		public L_IsPlayerWithinLOS()
		{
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
					base.OnFailure();
					return;
				}
			}

			// 3) Decorator condition: check LOS
			//    This performs the same LOS check as L_IsPlayerWithinLOS2
			//    playerInLOS is true if the player is within cone & raycast unobstructed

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


			// 4) If the player is in LOS, we set the blackboard and return false immediately
			if (playerInLOS)
			{
				base.GetBlackboard().SetValue<bool>("playerInLOS", true);
				base.OnFailure();
				return;
			}

			// 5) Otherwise, decrement the wait timer shared on the blackboard
			base.GetBlackboard().SetValue<float>("progressBarForLOS", waitTimer = base.GetBlackboard().GetValue<float>("progressBarForLOS") - dt);

			// If the wait timer goes below zero, clamp it
			if (base.GetBlackboard().GetValue<float>("progressBarForLOS") <= 0.0f)
			{
				base.GetBlackboard().SetValue<float>("progressBarForLOS", waitTimer = 0.0f);
			}

			base.GetBlackboard().SetValue<bool>("playerInLOS", false);

			// 6) Update the progressBar for the UI
			float percentNow = base.GetBlackboard().GetValue<float>("progressBarForLOS") / waitDuration * 100f;
			percentNow = Mathf.Clamp(percentNow, 0f, 100f);
			// Needs a Text component on the gnome object.
			gameobject.GetComponent<Text>().text = Mathf.CeilToInt(percentNow).ToString() + "%";

			// 9) Forward Tick() to child, because we can proceed with normal behavior
			var child = mChildren[0];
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
