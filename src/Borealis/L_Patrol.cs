using System.Collections.Generic;
using System.Linq;

namespace Borealis
{
    [BTNodeClass(NodeType.Leaf)]
	public class L_Patrol : BehaviourNode
	{
		
		// Local editor properties
		public List<Vector3> PatrolPoints = new List<Vector3>(); // List of patrol points
		private int currentPointIndex = 0;					// Index of the current patrol
		private float moveSpeed = 8f;							// Speed of Gnome movement
		private int patrolDirection = 1;			// Direction of patrol

		public L_Patrol()
		{
			// Define patrol waypoints
			PatrolPoints.Add(new Vector3(132.72f, -5.64f, -575f));
			PatrolPoints.Add(new Vector3(100f, -5.64f, -545f));
			PatrolPoints.Add(new Vector3(123.72f, -5.64f, -522f));
			PatrolPoints.Add(new Vector3(94, -5.64f, -507f));
			PatrolPoints.Add(new Vector3(115, -5.64f, -484f));
		}

		protected override void OnEnter()
        {
            base.OnLeafEnter();
        }

		protected override void OnUpdate(float dt, GameObject gameobject)
		{
			// Skips frames with no time step, such as while paused.
			if (dt <= 1e-6f)
			{
				return;
			}

			// Get current and next patrol points first to check indices
			if (currentPointIndex >= PatrolPoints.Count - 1)
			{
				patrolDirection = -1;
			}
			else if (currentPointIndex <= 0)
			{
				patrolDirection = 1;
			}


			// Get current patrol point position
			Vector3 targetPosition = PatrolPoints[currentPointIndex];
			Vector3 currentPosition = gameobject.GetComponent<Transform>().position;

			// Compute direction and distance
			Vector3 direction = targetPosition - currentPosition;
			float distance = direction.magnitude;

			// If close to target, advance to the next patrol point
			if (distance < 5f)
			{
				// Rotate Gnome to face patrol towards direction of travel upon reaching waypoint
				if (direction.sqrMagnitude > 1e-6f)
				{
					Quaternion toRot = Quaternion.LookRotation(direction.normalized, Vector3.up);
					gameobject.GetComponent<Transform>().rotation = toRot.eulerAngles;
				}

				// Stop Gnome movement
				var controller = gameobject.GetComponent<CharacterController>();
				controller.Move(Vector3.zero);

				// Move to the next patrol point
				currentPointIndex += patrolDirection;
				// Return success
				base.OnSuccess();
			}
			// Safeguard for near zero distance
			else if (direction.sqrMagnitude < 1e-12f)
			{
				base.OnFailure();
			}
			// Otherwise, move towards the target
			else
			{
				// Do not allow patrolling on the y axis
				direction.y = 0.0f;
				// Normalize direction
				direction = direction.normalized;

				// Compute yaw angle from direction vector
				float yaw = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;
				Vector3 rotation = new Vector3(0f, yaw, 0f);
				gameobject.GetComponent<Transform>().rotation = rotation;

				// Compute final movement velocity
				Vector3 finalVelocity = direction * moveSpeed;

				// Move towards target position
				var controller = gameobject.GetComponent<CharacterController>();
				// The move is scaled by dt, so moveSpeed is in units per second.
				controller.Move(finalVelocity * dt);

				// Return running state, this function will be called each frame, until a failure or success state is reached
				base.OnRunning();
			}
		}

		protected override void OnExit()
		{
			base.OnExit();
		}
	}
}
