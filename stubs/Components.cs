// Stands in for the engine's scripting API (namespace Borealis): the built-in components the scripts
// use, holding the values they are given. A plain stand-in written from what the game's scripts call; not the engine.
namespace Borealis
{
    /// <summary>A box the size of its transform's scale, centred on its position.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    /// <summary>Moves its object's transform; Jump makes it airborne until gravity brings it back to the height it left.</summary>
    public class CharacterController : Component
    {
        const float Gravity = 9.81f;
        float verticalSpeed, groundHeight;

        public bool isGrounded { get; private set; } = true;
        public Vector3 linearVelocity;

        public CharacterController()
        {
            Engine.controllers.Add(this);
        }

        public CharacterController(ulong entityId) : this()
        {
            gameObject = Engine.objects.Find(o => o.InstanceID == entityId);
        }

        public void Move(Vector3 motion)
        {
            transform.position += motion;
            linearVelocity = (Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero) + new Vector3(0, verticalSpeed, 0);
        }

        public void Jump(float speed)
        {
            if (isGrounded) groundHeight = transform.position.y;
            verticalSpeed = speed;
            isGrounded = false;
        }

        internal void Fall(float dt)
        {
            if (isGrounded || gameObject is null) return;
            verticalSpeed -= Gravity * dt;
            Vector3 position = transform.position;
            position.y += verticalSpeed * dt;
            if (position.y <= groundHeight)
            {
                position.y = groundHeight;
                verticalSpeed = 0f;
                isGrounded = true;
            }
            transform.position = position;
        }
    }

    public class ParticleSystem : Component
    {
        public float startLifeTime;
        public float radius;
        public bool isPlaying { get; private set; }
        /// <summary>How many times Start was called.</summary>
        public int starts { get; private set; }

        public void Start()
        {
            isPlaying = true;
            starts++;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Animation
    {
        public readonly ulong assetId;

        public Animation(ulong assetId)
        {
            this.assetId = assetId;
        }
    }

    /// <summary>currentTime is the frame the host's animation has reached.</summary>
    public class Animator : Component
    {
        public Animation currentAnimation;
        public float speed = 1f;
        public float currentTime;
    }

    public class OutLine : Component
    {
        public bool enabled;
    }

    public class UIAnimator : Component
    {
        public bool isPlaying;
        public bool endLoop;
    }

    public class Sprite
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
    }

    public class Material
    {
        public Sprite mainTexture;
        public Vector2 offset;
    }

    public class MeshRenderer : Component
    {
        public Material material;
        public bool enabled = true;
    }

    public class Text : Component
    {
        public string text = "";
        public Color color = new Color(1, 1, 1, 1);
    }
}
