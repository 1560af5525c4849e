/*
 * Turns WASD into a unit movement direction relative to the camera yaw pivot and, when there is
 * input, rotates the player model to face that direction. Opposite keys cancel: W with S gives
 * zero, so the model keeps its rotation and zero is returned.
 */
using UnityEngine;

namespace Borealis
{
    internal class PlayerHelperFunctions
    {
		public static Vector3 HandleInput(GameObject CamYawPivot, GameObject PlayerModel)
		{
			Vector3 dir = Vector3.zero;

			if (Input.GetKey(KeyCode.W))
			{
				dir = dir + CamYawPivot.transform.forward;
			}

			if (Input.GetKey(KeyCode.A))
			{
				dir -= CamYawPivot.transform.right;
			}

			if (Input.GetKey(KeyCode.S))
			{
				dir -= CamYawPivot.transform.forward;
			}

			if (Input.GetKey(KeyCode.D))
			{
				dir += CamYawPivot.transform.right;
			}

			if (dir != Vector3.zero)
			{
				var dirRot = Quaternion.LookRotation(dir);
				var localDirRotEuler = dirRot.eulerAngles;
				PlayerModel.transform.rotation = localDirRotEuler;
			}

			return dir.normalized;
		}
    }
}
