/*
 * Keeps the camera from being hidden behind geometry, and switches between a third-person and a
 * first-person view. Start records the camera's starting local position as the third-person
 * offset. Each Update in third-person mode casts a ray from the yaw pivot toward the camera to
 * pick a target z. The camera then eases toward the target offset, and the player model is shown
 * or hidden by how close it sits. SwapCameraView flips the mode and the target.
 */
using Borealis;
using UnityEngine;

namespace Borealis
{
public class CameraOcclusionHandler : Borealis.MonoBehaviour
{
    private LayerMask OcclusionMask;
    private Vector3 originalOffset;
    private Vector3 targetOffset;

    [Header("Custom Properties")]
    private float DefaultZoom = 5;
    private float FirstPersonZoom = 0;
    public float ZoomInterpolant = 0.15f;
    public float ZoomDistance = -4.8f;

    private bool ThirdPersonOn = true;
    private string[] names = { "Default", "TransparentFX", "PickUp", "Footsteps" };

    [Header("External References")]

    public GameObject CamYawPivot;
    public GameObject PlayerModel;

    public override void Start()
    {
        int layer = LayerMask.GetMask(names);
        OcclusionMask = new LayerMask(layer);

        originalOffset = new Vector3(0, 0, 0);
        originalOffset.x = gameObject.transform.localPosition.x;
        originalOffset.y = gameObject.transform.localPosition.y;
        originalOffset.z = gameObject.transform.localPosition.z;
        // DefaultZoom is overwritten with the starting local z and is also the raycast's maximum
        // distance.
        DefaultZoom = originalOffset.z;

        targetOffset = new Vector3(0, 0, DefaultZoom);
        targetOffset.z = DefaultZoom;
        targetOffset.y = originalOffset.y;
        ThirdPersonOn = true;

    }

    public override void Update()
    {
        if (ThirdPersonOn)
        {
            float target = DefaultZoom;

            Vector3 dir = (gameObject.transform.position - CamYawPivot.transform.position).normalized;
            Ray ray = new Ray(CamYawPivot.transform.position, dir);
            RaycastHit occlusionHit;
            // If a wall on the mask is 2.3 units from the pivot, the target z becomes 2.3.
            if (Physics.Raycast(ray, out occlusionHit, DefaultZoom, OcclusionMask))
            {
                target = occlusionHit.distance;
            }
            targetOffset.z = target;
        }
        // The camera moves at most 0.15 units per second, which is 0.0025 per frame at 60 fps.
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, targetOffset, ZoomInterpolant * Time.deltaTime);

        // This check runs in both modes.
        if (gameObject.transform.localPosition.z < 5.1f)
        {
            PlayerModel.SetActive(false);
        } else
        {
            PlayerModel.SetActive(true);
        }

    }

    public void SwapCameraView()
    {
        ThirdPersonOn = !ThirdPersonOn;
        if (ThirdPersonOn)
        {
            targetOffset.x = originalOffset.x;
            targetOffset.y = originalOffset.y;
            targetOffset.z = originalOffset.z;
        } else
        {
            // Update leaves this fixed offset alone while third-person mode is off.
            targetOffset.x = 0;
            targetOffset.y = 0.6f;
            targetOffset.z = ZoomDistance;
        }
    }

}
}
