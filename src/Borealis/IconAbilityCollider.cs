using Borealis;
using UnityEngine;

namespace Borealis
{
public class IconAbilityCollider : Borealis.MonoBehaviour
{

    public GameObject child;
    public float StopTimer = 0.5f;
    private float StopTimerTrack = 0.5f;
    private bool itemTaken = false;
    public float rotatingSpeed = 1f;
    private Vector3 startRotation;
    private Vector3 targetRotation;
    private float rotationProgress = 0f;
    



    public override void Start()
    {
        // StopTimerTrack copies the inspector value once at start.
        StopTimerTrack = StopTimer;
    }

    public override void OnTriggerEnter(Collider other)
    {
        // Only a collider named exactly "Player" counts. Just the child is hidden, so this trigger
        // object stays active.
        if (other.gameObject.name == "Player")
        {
            // Disable the mesh and text (and/or image) icon components
            child.SetActive(false);
        }
    }

    // Update is called once per frame
    public override void Update()
    {
    }
}
}
