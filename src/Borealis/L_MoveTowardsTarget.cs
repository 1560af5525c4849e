namespace Borealis
{
    [BTNodeClass(NodeType.Leaf)]
	public class L_MoveTowardsTarget : BehaviourNode
	{
		// Assignable per instance
		private Vector3 targetPosition;
		private GameObject playerEntity;
		private GameObject closestCheeseEntity;

		// Local editor properties
		private float waitTimer;
		private float percentage = 0;

		private float moveSpeed = 8.0f;
		/// <summary>
		/// Only x and z are compared, so y here has no effect.
		/// </summary>
		private Vector3 boundaryMin = new Vector3(85.0f, 0.0f, -585.0f);
		private Vector3 boundaryMax = new Vector3(140.0f, 0.0f, -475.0f);

		// LOS properties
		private float maxViewDistance = 30f;          // Max sight range
		public float viewAngle = 90f;				// Cone angle in degrees
		/// <summary>
		/// Passed straight to the raycast as its layer mask.
		/// </summary>
		public int detectionLayers = 98304;				// Set to Player & Environment layer
		private float waitDuration = 3.0f; // Maximum time for the Gnome to wait in LOS
		
		public L_MoveTowardsTarget()
		{ }

		protected override void OnEnter()
		{
			// Retrieve the player entity
			var playerEntities = GameObject.FindObjectsWithLayerMask(15);
			if (playerEntities != null && playerEntities.Length > 0)
			{
				playerEntity = playerEntities[0];
			}
			else
			{
				Debug.LogWarning("[MoveTowardsTarget] No player found on Enter.");
			}

			base.OnLeafEnter();
		}

		protected override void OnUpdate(float dt, GameObject gameobject)
		{
			float safeZone = 8f;
			bool playerInLOS = false;

			////-| Start of In LOS Section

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

				// The negated forward is the facing direction, so the model must face its local
				// -Z.
				Vector3 gnomeForward = -gnomeXform.forward;
				gnomeForward.y = 0f;
				if (gnomeForward.sqrMagnitude > 1e-12f)
					gnomeForward = gnomeForward.normalized;

				// The clamp keeps float error from pushing Acos outside [-1, 1], which would give
				// NaN.
				float dotVal = Mathf.Clamp(Vector3.Dot(gnomeForward, directionToPlayer), -1f, 1f);
				float angleToPlayer = Mathf.Acos(dotVal) * Mathf.Rad2Deg;

				// The half-angle test means 90 gives 45 degrees either side.
				if (angleToPlayer <= viewAngle / 2f)
				{
					// Cone check success, now raycast to confirm no environment obstruction
					Vector3 rayOrigin = gnomePos;
					Vector3 rayDir = (playerPos - gnomePos).normalized;

					// Ray distance limited to the distance to the player
					RaycastHit hit = default(RaycastHit);
					// The ray stops at the player's distance, so anything hit first on these
					// layers blocks sight.
					if (Physics.Raycast(rayOrigin, rayDir, ref hit, distToPlayer, detectionLayers))
					{
						// If we hit the same transform as the player, LOS is confirmed
						if (hit.transform == playerXform)
						{
							playerInLOS = true;
						}
					}
				}
			}

			////-| End of In LOS Section

			// Logic for detecting if the player is within field of view of the gnome
			if (playerInLOS)
			{
				// Adds dt to the shared meter while seen; the cap below writes back, so it stays
				// within waitDuration.
				base.GetBlackboard().SetValue<float>("progressBarForLOS", waitTimer = base.GetBlackboard().GetValue<float>("progressBarForLOS") + dt);

				// Cap the timer at the maximum wait time
				if (base.GetBlackboard().GetValue<float>("progressBarForLOS") >= waitDuration)
				{
					base.GetBlackboard().SetValue<float>("progressBarForLOS", waitTimer = waitDuration);
				}

				// A timer of 1.5 against a wait of 3 gives 50, shown as "50%".
				percentage = base.GetBlackboard().GetValue<float>("progressBarForLOS") / waitDuration * 100f; // Calculate percentage between 0-100
				percentage = Mathf.Clamp(percentage, 0f, 100f); // Ensure percentage is between 0-100
				gameobject.GetComponent<Text>().text = Mathf.CeilToInt(percentage).ToString() + "%";
			}
			else
			{
				// Drains the shared meter while unseen; the floor writes back, so it stays at or
				// above zero.
				base.GetBlackboard().SetValue<float>("progressBarForLOS", waitTimer = base.GetBlackboard().GetValue<float>("progressBarForLOS") - dt);

				// Once the timer drops to zero, clamp it there
				if (base.GetBlackboard().GetValue<float>("progressBarForLOS") <= 0.0f)
				{
					// reset the timer and stay in Idle or Wander, depending on the tree
					base.GetBlackboard().SetValue<float>("progressBarForLOS", waitTimer = 0.0f);
				}
				base.GetBlackboard().SetValue<bool>("playerInLOS", false);
			}
			// Recomputed after both branches, so the value from the drain branch is what is shown
			// when unseen.
			percentage = base.GetBlackboard().GetValue<float>("progressBarForLOS") / waitDuration * 100f; // Calculate percentage between 0-100
			percentage = Mathf.Clamp(percentage, 0f, 100f); // Ensure percentage is between 0-100
			gameobject.GetComponent<Text>().text = Mathf.CeilToInt(percentage).ToString() + "%";



            // If player is not in LOS
            if (!playerInLOS)
			{
				var ctrl = gameobject.GetComponent<CharacterController>();
				ctrl.Move(Vector3.zero);

				base.OnFailure();
				return;
			}

			// Gnome has player in LOS, so we pursue them
			// 1) Update target to directly pursue the player
			targetPosition = playerEntity.GetComponent<Transform>().position;

			// 2) Compute difference to player
			var gnomeTransform = gameobject.GetComponent<Transform>();
			Vector3 gnomePosition = gnomeTransform.position;

			Vector3 direction = targetPosition - gnomePosition;
			float distance = direction.magnitude;

			// 3) If the player is out of the max view distance, stop and fail
			if (distance > maxViewDistance)
			{
				var ctrl = gameobject.GetComponent<CharacterController>();
				ctrl.Move(Vector3.zero);

				base.OnFailure();
				return;
			}

			// 4) Check if Gnome within boundaries
			bool isInBoundaries = (
				gnomePosition.x >= boundaryMin.x && gnomePosition.x <= boundaryMax.x &&
				gnomePosition.z >= boundaryMin.z && gnomePosition.z <= boundaryMax.z
			);

			// Catches at a full meter even outside the bounds; inside them, also at 8 units or
			// closer. It can fire on every frame this holds.
			if (percentage == 100 || (isInBoundaries && distance <= safeZone))
			{
				playerEntity.GetComponent<PlayerStatus>().PlayerCaughtByEnemy();
				base.GetBlackboard().SetValue<bool>("playerKnockbackAnimationBool", true);
			}

			// 5) If the Gnome is out of boundaries, stop chasing and succeed
			if (!isInBoundaries)
			{
				var ctrl = gameobject.GetComponent<CharacterController>();
				ctrl.Move(Vector3.zero);

				base.OnSuccess();
				return;
			}

			// 6) Chase the player while the Gnome is within boundaries. The direction is flattened
			// before it is normalized, so the step on the ground is the full moveSpeed.
			direction.y = 0.0f;
			if (direction.sqrMagnitude > 1e-6f)
            {
				direction = direction.normalized;
            }
			else
            {
				base.OnFailure();
				return;
            }

			var controller = gameobject.GetComponent<CharacterController>();
			// Scaled by dt, so moveSpeed is in units per second.
			controller.Move(direction * moveSpeed * dt);

			// Gives the rotation in degrees, with 0 facing +Z.
			float yaw = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;
			Vector3 rotation = new Vector3(0f, yaw, 0f);
			gameobject.GetComponent<Transform>().rotation = rotation;

			// 7) Since we’re chasing, return RUNNING
			base.OnRunning();
		}

		protected override void OnExit()
		{
			base.OnExit();
		}

	}
}
