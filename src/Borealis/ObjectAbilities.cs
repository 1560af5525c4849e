/*
 * Gives a scene object abilities chosen by its objectTag string: blocks switch between two uniform
 * scales, balloons between two fixed sizes, and Brittle glass between an intact piece and two
 * broken pieces. PerformAbility maps Q to growing or repairing and E to shrinking or breaking,
 * returns whether anything changed, and rewrites objectTag so the next press sees the new kind.
 * Each frame Update places and shows an indicator sprite while onIndicator is set, and watches
 * local Y for a drop, which OnCollisionEnter answers with a landing sound. SaveStateB and
 * LoadStateB keep and restore the broken state.
 */
using UnityEngine;
namespace Borealis
{
    public class ObjectAbilities : MonoBehaviour
    {
        [Header("Refernce to controller")]
        public RemoteContoller rc;

        [Header("TYPE OF ABILITES")]
        public string objectTag;
        [Header("Scaling Properties")]
        public float scaleSpeed = 2.0f;
        /// <summary>
        /// Uniform scale factors; Awake turns them into the bigBlockScale and smallBlockScale
        /// vectors, so changing these fields after Awake does not change the sizes used.
        /// </summary>
        public float bigBlockScaleF = 12f;
        public float smallBlockScaleF = 4f;
        /// <summary>
        /// Goal of the eased scaling in Update; Start points it at the size opposite to the block's
        /// starting kind.
        /// </summary>
        private Vector3 targetScale;
        private Vector3 bigBlockScale;
        private Vector3 smallBlockScale;
        /// <summary>
        /// Added to local Y when a block becomes big (BigBlockDropHeight) or small
        /// (smallBlockDropheight); the resulting fall is what Update's drop check looks for.
        /// </summary>
        public float BigBlockDropHeight = 10f;
        public float smallBlockDropheight = 1.5f;
        public bool isSmall;
        /// <summary>
        /// Gates the eased scaling in Update, which clears it once the target is reached.
        /// </summary>
        private bool isScaling = false;


        [Header("Audio Settings")]
        private AudioSource audioSource;
        public AudioClip glassBreakSound;
        public AudioClip glassMakeSound;
        public AudioClip bigBlockDropSound;
        public AudioClip smallBlockDropSound;

        [Header("For Brittle")]
        public GameObject glassShards = null;
        /// <summary>
        /// Intact glass piece, active while the object is not broken.
        /// </summary>
        public GameObject makeObject;

        //break glass made of two seperate rect
        public GameObject breakObjectLeft;
        public GameObject breakObjectRight;
        /// <summary>
        /// Start makes isBroken the inverse of this and shows the intact or broken pieces to match.
        /// </summary>
        public bool isMake = true; //true : object is interactable
        public bool GetIsBroken()
        {
            return isBroken;
        }
        private bool isBroken = false;
        public Vector3 breakObjRot_left = new Vector3(90, 0, 0);
        public Vector3 breakObjRot_right = new Vector3(-90, 0, 0);
        public Vector3 breakObjPos_left = new Vector3(4, -0.3f, 0);
        public Vector3 breakObjPos_right = new Vector3(-4, -0.3f, 0);

        [Header("Indicator")]
        public GameObject indicatorObj;
        public SpriteRenderer indicatorRenderer;
        public Sprite circle;
        public Sprite arrow;

        /// <summary>
        /// Indicator presets for non-brittle objects: a 2x circle just below the pivot, or a 0.7x
        /// arrow one unit above it.
        /// </summary>
        private Vector3 circleScale = new Vector3(2f, 2f, 2f);
        private Vector3 arrowScale = new Vector3(0.7f, 0.7f, 0.7f);
        private Vector3 circlePos = new Vector3(0, -0.49f, 0);
        private Vector3 arrowPos = new Vector3(0, 1, 0);
        private Vector3 circleRot = new Vector3(-90, 0, 0);
        private Vector3 arrowRot = new Vector3(0, 0, 0);

        /// <summary>
        /// Preset for brittle objects whose names contain none of area, cover or bridge.
        /// </summary>
        private Vector3 circleScale_glassSphere = new Vector3(5f, 5f, 5f);
        private Vector3 arrowScale_glassSphere = new Vector3(0.7f, 0.7f, 0.7f);
        private Vector3 circlePos_glassSphere = new Vector3(0, -4.05f, 0);
        private Vector3 arrowPos_glassSphere = new Vector3(0, 4.7f, 0);
        private Vector3 circleRot_glassSphere = new Vector3(-90, 0, 0);
        private Vector3 arrowRot_glassSphere = new Vector3(0, 0, 0);

        /// <summary>
        /// Larger preset for brittle objects whose names contain area.
        /// </summary>
        private Vector3 circleScale_glassSphere_2 = new Vector3(25f, 25f, 25f);
        private Vector3 arrowScale_glassSphere_2 = new Vector3(5f, 5f, 5f);
        private Vector3 circlePos_glassSphere_2 = new Vector3(0, -19.8f, 0);
        private Vector3 arrowPos_glassSphere_2 = new Vector3(0, 25, 0);
        private Vector3 circleRot_glassSphere_2 = new Vector3(-90, 0, 0);
        private Vector3 arrowRot_glassSphere_2 = new Vector3(0, 0, 0);

        /// <summary>
        /// Bridge and cover presets only have arrows, which Update uses whether or not the
        /// controller is active.
        /// </summary>
        private Vector3 arrowScale_glass_bridge = new Vector3(5f, 5f, 5f);
        private Vector3 arrowPos_glass_bridge = new Vector3(0, 5f, 0);
        private Vector3 arrowRot_glass_bridge = new Vector3(0f, 0, 0);

        private Vector3 arrowScale_glass_cover = new Vector3(5f, 5f, 5f);
        private Vector3 arrowPos_glass_cover = new Vector3(0f, 4, 0f);
        private Vector3 arrowRot_glass_cover = new Vector3(0f, 0f, 0f);
        /// <summary>
        /// Start clears it; Update shows the indicator only while it is true and hides it
        /// otherwise.
        /// </summary>
        public bool onIndicator;

        //fall down
        private bool isFallingFromScale = false;
        public bool hasLandedFromScale = false;
        /// <summary>
        /// Fall detection stays off until fallDelayTimer has gathered this many seconds of frame
        /// time; the timer is never reset, so this delay applies only once after the object starts
        /// updating.
        /// </summary>
        private float fallDetectionDelay = 1.0f;
        private float fallDelayTimer = 0.0f;
        private bool canDetectFall = false;
        /// <summary>
        /// Local Y from the previous frame, seeded in Start so the first comparison has a baseline.
        /// </summary>
        private float previousY;
        public bool isBig;

        /// <summary>
        /// Set when the block changes kind and never cleared in this class.
        /// </summary>
        public bool blockChangeToSmall;
        public bool blockChangeToBig;
        
        /// <summary>
        /// Reuses an existing AudioSource or adds one, then builds the scale vectors early enough
        /// for Start to use them.
        /// </summary>
        public override void Awake()
        {
            if (!gameObject.HasComponent<AudioSource>())
            {
                gameObject.AddComponent<AudioSource>();
            }
            audioSource = gameObject.GetComponent<AudioSource>();

            bigBlockScale = new Vector3(bigBlockScaleF, bigBlockScaleF, bigBlockScaleF);
            smallBlockScale = new Vector3(smallBlockScaleF, smallBlockScaleF, smallBlockScaleF);

        }
        /// <summary>
        /// Snapshot of isBroken written by SaveStateB and copied back by LoadStateB.
        /// </summary>
        public bool saveBrakeState ;
        public override void Start()
        {
            onIndicator = false;
            // The indicator begins hidden; the intact piece is shown only when the object starts
            // made.
            indicatorObj.SetActive(false);
            makeObject.SetActive(isMake);
            isBroken = isMake ? false : true;
            previousY = transform.localPosition.y;
            if (objectTag == "Brittle")
            {
                // Broken pieces and shards start visible only for objects that start unmade;
                // registration is skipped when no manager instance exists yet.
                breakObjectLeft.activeSelf = !isMake;
                breakObjectRight.activeSelf = !isMake;
                if (glassShards != null)
                    glassShards.activeSelf = !isMake;
                if (CheckpointObjectManager.InstanceObjectManager != null)
                {
                    CheckpointObjectManager.InstanceObjectManager.RegisterBrittle(this);
                }
            }

            // Start overrides the scene scale from the tag and sets targetScale to the other block
            // size; balloons get the same 5 and 3 sizes that their change methods use.
            if (objectTag == "BigBlock")
            {
                transform.localScale = bigBlockScale;
                targetScale = smallBlockScale;
            }
            else if (objectTag == "SmallBlock")
            {
                transform.localScale = smallBlockScale;
                targetScale = bigBlockScale;
            }
            else if (objectTag == "BigBalloon")
            {
                transform.localScale = new Vector3(5, 5, 5);
            }
            else if (objectTag == "SmallBalloon")
            {
                transform.localScale = new Vector3(3, 3, 3);
            }
        }

        public void SaveStateB()
        {
            saveBrakeState = isBroken;
        }
        /// <summary>
        /// Restores isBroken and, for three sphere objects found by name, resets their
        /// HideInGlassSphere when the restored state is intact: icon shown, hidden object hidden,
        /// broke flag cleared. The first name is matched by substring; the other two must match
        /// exactly, clone suffixes included.
        /// </summary>
        public void LoadStateB()
        {
            isBroken = saveBrakeState;
            if (gameObject.name.Contains("Glass_sphere_9"))
            {
                HideInGlassSphere hideInGlassSphere = gameObject.GetComponent<HideInGlassSphere>();
                if (isBroken==false)
                {
                    hideInGlassSphere.icon.SetActive(true);
                    hideInGlassSphere.hiddenObject.SetActive(false);
                    hideInGlassSphere.SetBrokeCheck(false);
                }
            }
            if (gameObject.name == "Sphere_area3 (clone) (clone)")
            {
                HideInGlassSphere hideInGlassSphere = gameObject.GetComponent<HideInGlassSphere>();
                if (isBroken==false)
                {
                    hideInGlassSphere.icon.SetActive(true);
                    hideInGlassSphere.hiddenObject.SetActive(false);
                    hideInGlassSphere.SetBrokeCheck(false);
                }
            }
            if (gameObject.name == "Sphere_area3 (clone)")
            {
                HideInGlassSphere hideInGlassSphere = gameObject.GetComponent<HideInGlassSphere>();
                if (isBroken==false)
                {
                    hideInGlassSphere.icon.SetActive(true);
                    hideInGlassSphere.hiddenObject.SetActive(false);
                    hideInGlassSphere.SetBrokeCheck(false);
                }
            }
            // Because isBroken is already restored, EnableDecay sees no change and returns false
            // without any sound. It only sets the pieces to match, though a restored broken state
            // still plays the particle effect if that component exists.
            EnableDecay(!isBroken,true);

        }
        public override void Update()
        {

            // Each frame covers Time.deltaTime * scaleSpeed of the remaining gap, e.g. about 3.3
            // percent at 60 fps with speed 2, so the approach slows and needs the 0.01 snap to
            // finish.
            if (isScaling)
            {
                // Lerp towards the target scale
                transform.localScale = Vector3.Lerp(transform.localScale, targetScale, Time.deltaTime * scaleSpeed);

                // Stop scaling when the scale is close to target
                if (Vector3.Distance(transform.localScale, targetScale) < 0.01f)
                {
                    transform.localScale = targetScale;
                    isScaling = false;
                }
            }

            if (onIndicator)
            {
                //show different indicator for different type(arrow for remoteControl, circle for spacebar)
                if (rc.isControllerActive())
                {
                    // Brittle presets are chosen by name substring in the order area, cover,
                    // bridge, so a name holding both area and bridge gets the area preset.
                    if (objectTag == "Brittle")
                    {
                        if (gameObject.name.Contains("area"))
                            SetIndicator(indicatorObj.transform, arrowPos_glassSphere_2,
                            arrowScale_glassSphere_2, arrow, true);
                        else if(gameObject.name.Contains("cover"))
                            SetIndicator(indicatorObj.transform, arrowPos_glass_cover,
                            arrowScale_glass_cover, arrow, true);
                        else if(gameObject.name.Contains("bridge"))
                            SetIndicator(indicatorObj.transform, arrowPos_glass_bridge,
                            arrowScale_glass_bridge, arrow, true);
                        else
                            SetIndicator(indicatorObj.transform, arrowPos_glassSphere,
                            arrowScale_glassSphere, arrow, true);
                    }
                    else
                    {
                        SetIndicator(indicatorObj.transform, arrowPos,
                        arrowScale, arrow, true);
                    }
                }
                else
                {
                    if (objectTag == "Brittle")
                    {
                        // Without the controller, area and plain spheres switch to circles while
                        // cover and bridge keep their arrows.
                        if (gameObject.name.Contains("area"))
                            SetIndicator(indicatorObj.transform, circlePos_glassSphere_2,
                            circleScale_glassSphere_2, circle, false);
                        else if(gameObject.name.Contains("cover"))
                            SetIndicator(indicatorObj.transform, arrowPos_glass_cover,
                            arrowScale_glass_cover, arrow, true);
                        else if(gameObject.name.Contains("bridge"))
                            SetIndicator(indicatorObj.transform, arrowPos_glass_bridge,
                            arrowScale_glass_bridge, arrow, true);
                        else
                            SetIndicator(indicatorObj.transform, circlePos_glassSphere,
                            circleScale_glassSphere, circle, false);
                    }
                    else
                    {
                        SetIndicator(indicatorObj.transform, circlePos,
                        circleScale, circle, false);
                    }
                }
                // The indicator is repositioned and reshaped every frame while shown, so it
                // follows changes to the object's rotation.
                indicatorObj.SetActive(true);
            }
            else
            {
                indicatorObj.SetActive(false);
            }

            //check fall down
            //check if the object's position changes
            float currentY = transform.localPosition.y;
            // Update the delay timer
            fallDelayTimer += Time.deltaTime;

            // Enable fall detection only after the delay
            if (!canDetectFall && fallDelayTimer >= fallDetectionDelay)
            {
                canDetectFall = true;
            }

            // If the object's current Y position is lower than the previous frame
            // Only detect if the delay has passed and it hasn't already landed
            if (canDetectFall && !hasLandedFromScale && currentY < (previousY - 0.01f))
            {
                // Example: previousY 5.00 and currentY 4.98 exceed the 0.01 margin and flag a
                // fall, while a steady 0.005 per frame never does. After a landing, drops are
                // ignored until PerformAbility clears hasLandedFromScale on the next block change;
                // balloons and glass are never re-armed.
                isFallingFromScale = true;
            }
            // Updated every frame, even while detection is off, so when detection switches on the
            // comparison is against the previous frame.
            previousY = currentY;

        }

        /// <summary>
        /// Returns true only when the key changed the object. Since each change rewrites objectTag,
        /// pressing Q twice on a small block grows it once and then returns false. The set flag
        /// reaches only the block changes, where it silences rc's sound; other keys and unknown
        /// tags return false.
        /// </summary>
        public bool PerformAbility(string key,bool set = false)
        {
            // Switch ability based on the object's tag
            switch (objectTag)
            {

                case "SmallBlock":
                    if (key == "Q")
                    {
                        ChangeToBigBlock(set);
                        transform.UpdateScale();
                        // Re-arms landing detection so the drop after the Y shift can play the
                        // landing sound.
                        hasLandedFromScale = false;
                        return true;
                    }else if (key == "E")
                    {
                        Debug.Log("Smallblock: E was pressed!");
                        Debug.Log("PA return false");
                        return false;
                    }
                    break;

                case "BigBlock":
                    if (key == "E")
                    {
                        ChangeToSmallBlock(set);
                        transform.UpdateScale();
                        hasLandedFromScale = false;
                        return true;
                    }
                    else if (key == "Q")
                    {
                        Debug.Log("BigBlock: Q was pressed!");
                        Debug.Log("PA return false");
                        return false;
                    }

                    break;
                case "SmallBalloon":
                    if (key == "Q")
                    {
                        ChangeToBigBalloon();
                        transform.UpdateScale();
                        return true;
                    }
                    break;
                case "BigBalloon":
                    if (key == "E")
                    {
                        ChangeToSmallBalloon();
                        transform.UpdateScale();
                        return true;
                    }
                    break;
                case "Brittle":
                    if (key == "E")
                    {
                        // E breaks and Q repairs; EnableDecay returns false when the glass is
                        // already in that state.
                        return EnableDecay(false);
                    }
                    else if (key == "Q")
                    {
                        return EnableDecay(true);
                    }
                    break;
                default:
                    Debug.Log("No abilities defined for this tag");
                    break;
            }
            return false;
        }


        // Helper methods
        private void ChangeToBigBlock(bool LevelReset = false)
        {
            // Jumps straight to the full big scale rather than easing, and lifts the block by
            // BigBlockDropHeight; LevelReset only mutes the happy sound.
            Debug.Log("Changing SmallBlock to BigBlock...");
            objectTag = "BigBlock";
            blockChangeToBig = true;
            transform.localScale = new Vector3(bigBlockScale);
            // Update the position based on how much Y increases according to the top
            transform.localPosition = new Vector3(
                transform.localPosition.x,
                transform.localPosition.y + BigBlockDropHeight,
                transform.localPosition.z);
            if(!LevelReset)rc.playHappySound();
            isBig = true;
        }

        private void ChangeToSmallBlock(bool LevelReset = false)
        {
            // Shrinking also raises the block, by smallBlockDropheight; LevelReset only mutes the
            // sad sound.
            Debug.Log("Changing BigBlock to SmallBlock...");
            objectTag = "SmallBlock";
            blockChangeToSmall = true;
            transform.localScale = new Vector3(smallBlockScale);
            // Update the position based on how much Y increases according to the top

            transform.localPosition = new Vector3(
                transform.localPosition.x,
                transform.localPosition.y + smallBlockDropheight,
                transform.localPosition.z);
            if (!LevelReset)
                rc.playSadSound();
            isBig = false;
        }

        private void ChangeToBigBalloon()
        {
            // Balloon changes rename the GameObject to the new tag and set a fixed size, with no
            // sound and no landing re-arm.
            Debug.Log("Changing SmallBalloon to BigBalloon...");
            objectTag = "BigBalloon";
            gameObject.name = "BigBalloon";
            transform.localScale = new Vector3(5, 5, 5);
        }

        private void ChangeToSmallBalloon()
        {
            Debug.Log("Changing BigBalloon to SmallBalloon...");
            objectTag = "SmallBalloon";
            gameObject.name = "SmallBalloon";
            transform.localScale = new Vector3(3, 3, 3);
        }
        /// <summary>
        /// true shows the intact piece and hides the broken ones; false does the reverse and plays
        /// GlassParticleEffect when present. The pieces are set on every call, but true is
        /// returned, with the glass sound and rc's happy or sad sound, only when isBroken actually
        /// flips; LevelReset mutes only the glass sound.
        /// </summary>
        private bool EnableDecay(bool enable, bool LevelReset = false)
        {
            if (enable)
            {
                breakObjectLeft.SetActive(false);
                breakObjectRight.SetActive(false);
                if (glassShards != null)
                {
                    glassShards.SetActive(false);
                }
                makeObject.SetActive(true);
                if (isBroken)
                {
                    if (!LevelReset)audioSource.PlayOneShot(glassMakeSound);
                    isBroken = false;
                    rc.playHappySound();
                    return true;
                }
                else
                {
                    isBroken = false;
                }
            }else if (!enable)
            {
                makeObject.SetActive(false);
                // The particle effect plays on every break request, even when the glass is already
                // broken.
                if(gameObject.HasComponent<GlassParticleEffect>())
                gameObject.GetComponent<GlassParticleEffect>().PlayParticleEffect();
                breakObjectLeft.SetActive(true);
                breakObjectRight.SetActive(true);
                if (glassShards != null)
                {
                    glassShards.SetActive(true);
                }
                if (!isBroken)
                {
                    if(!LevelReset)audioSource.PlayOneShot(glassBreakSound);
                    isBroken = true;
                    rc.playSadSound();
                    return true;
                }
                else
                {
                    isBroken = true;
                }
            }
            Debug.Log("Retruned False");
            return false;
        }
        // Collision detection to detect landing
        public override void OnCollisionEnter(Collider collider)
        {
            // Any collision while a fall is flagged counts as the landing; only the two block tags
            // play a sound, and other tags land silently.
            if (isFallingFromScale)
            {
                if (objectTag == "BigBlock")
                {
                    audioSource.PlayOneShot(bigBlockDropSound);
                }
                else if (objectTag == "SmallBlock")
                {
                    audioSource.PlayOneShot(smallBlockDropSound);
                }

                isFallingFromScale = false; // Object has landed
                hasLandedFromScale = true;
            }
        }
        //indicator
        private void SetIndicator(Transform indicator, Vector3 offset, Vector3 scale, Sprite sprite, bool isArrow)
        {
            indicatorRenderer.sprite = sprite;
            indicator.localScale = scale;
            // Rotation components are treated as Euler degrees and compared with 0 and ±180.
            float rotationX = transform.rotation.x;
            float rotationZ = transform.rotation.z;
            // IsRotated is true strictly within 2 degrees of the target, so 179 counts as near 180
            // but 178 does not.
            bool IsRotated(float val, float target, float threshold = 2f) => val > target - threshold && val < target + threshold;
            // Upright or upside down means X and Z are each near 0, 180 or -180; Y rotation is
            // ignored.
            bool IsInvertedOrNotRotated =
                (IsRotated(rotationX, 0) || IsRotated(rotationX, 180) || IsRotated(rotationX, -180)) &&
                (
                    (IsRotated(rotationZ, 0) || IsRotated(rotationZ, 180) || IsRotated(rotationZ, -180))
                );
            if (IsInvertedOrNotRotated)
            {
                // The preset offset is used unchanged, with arrows unrotated and circles laid flat
                // at -90 on X; a name containing starting bridge turns the indicator 90 degrees
                // about Y instead.
                indicator.localPosition = offset;
                indicator.localRotation = isArrow ? new Vector3(0, 0, 0) : new Vector3(-90, 0, 0);
                if(gameObject.name.Contains("starting bridge"))
                    indicator.localRotation = new Vector3(0, 90, 0);
            }
            else
            {
                // Tilted objects keep only the offset height, flipped downward and rotated by the
                // object's X and Z. Example: offset y 1 with X 90 gives (0, -1, 0), which becomes
                // about (0, 0, -1).
                Vector3 verticalOffset = new Vector3(0, -1f, 0) * offset.y;
                Vector3 rotatedVertical = RotateOffsetByEuler(verticalOffset, new Vector3(rotationX, 0, rotationZ));
                indicator.localPosition = rotatedVertical;
                if (isArrow)
                {
                    // CheckAngleGreater is true when the angle's magnitude lies strictly between
                    // the threshold and 360 minus it. With 89, an X of 120 or -120 qualifies but
                    // 60 or 300 does not, and a qualifying axis gets 180 added.
                    bool CheckAngleGreater(float angle, float threshold) =>
                        (angle > threshold && angle < 360 - threshold) ||
                        (angle < -threshold && angle > -360 + threshold);

                    float arrowRotationX = rotationX;
                    float arrowRotationZ = rotationZ;
                    if (CheckAngleGreater(rotationX, 89f))
                        arrowRotationX += 180;
                    if (CheckAngleGreater(rotationZ, 89f))
                        arrowRotationZ += 180;

                    indicator.localRotation = new Vector3(arrowRotationX, 0, arrowRotationZ);
                }
                else
                {
                    // Circles add the object's X and Z to the same -90 X tilt used when upright.
                    indicator.localRotation = new Vector3(-90 + rotationX, 0, rotationZ);
                }
            }
        }
        /// <summary>
        /// Rotates by degrees about X, then Y, then Z, each step a standard rotation matrix applied
        /// to the previous result; SetIndicator passes Y as 0, so only X and Z act there.
        /// </summary>
        public Vector3 RotateOffsetByEuler(Vector3 offset, Vector3 eulerRotation)
        {
            // Convert degrees to radians
            float xRad = Mathf.Deg2Rad * eulerRotation.x;
            float yRad = Mathf.Deg2Rad * eulerRotation.y;
            float zRad = Mathf.Deg2Rad * eulerRotation.z;

            // Rotation around X-axis
            float cosX = Mathf.Cos(xRad);
            float sinX = Mathf.Sin(xRad);
            Vector3 rotatedX = new Vector3(
                offset.x,
                offset.y * cosX - offset.z * sinX,
                offset.y * sinX + offset.z * cosX
            );

            // Rotation around Y-axis
            float cosY = Mathf.Cos(yRad);
            float sinY = Mathf.Sin(yRad);
            Vector3 rotatedY = new Vector3(
                rotatedX.x * cosY + rotatedX.z * sinY,
                rotatedX.y,
                -rotatedX.x * sinY + rotatedX.z * cosY
            );

            // Rotation around Z-axis
            float cosZ = Mathf.Cos(zRad);
            float sinZ = Mathf.Sin(zRad);
            Vector3 rotatedZ = new Vector3(
                rotatedY.x * cosZ - rotatedY.y * sinZ,
                rotatedY.x * sinZ + rotatedY.y * cosZ,
                rotatedY.z
            );

            return rotatedZ;
        }
    }
}
