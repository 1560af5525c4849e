// Stands in for the engine's scripting API (namespace Borealis): the transform, with rotations held
// as Euler angles in degrees. A plain stand-in written from what the game's scripts call; not the engine.
namespace Borealis
{
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localRotation;
        public Vector3 localScale = new Vector3(1, 1, 1);
        GameObject parentObject;

        /// <summary>The parent; an object with none answers a handle whose InstanceID is 0.</summary>
        public GameObject parent
        {
            get { return parentObject ?? GameObject.none; }
            set { parentObject = value is null || value.InstanceID == 0 ? null : value; }
        }

        internal Transform Parent => parentObject?.transform;

        public Vector3 position
        {
            get { return Parent is null ? localPosition : Parent.TransformPoint(localPosition); }
            set { localPosition = Parent is null ? value : Parent.InverseTransformPoint(value); }
        }

        public Vector3 rotation
        {
            get { return WorldRotation().eulerAngles; }
            set
            {
                Quaternion world = new Quaternion(value);
                localRotation = Parent is null ? value : (Quaternion.Inverse(Parent.WorldRotation()) * world).eulerAngles;
            }
        }

        /// <summary>The scale in the world; setting it sets the local scale that gives it.</summary>
        public Vector3 scale
        {
            get { return Parent is null ? localScale : Vector3.Scale(Parent.scale, localScale); }
            set { localScale = Parent is null ? value : Vector3.Divide(value, Parent.scale); }
        }

        /// <summary>Right-handed: forward is -Z and right +X, so a yaw that points +Z at a target leaves -forward facing it.</summary>
        public Vector3 forward => WorldRotation() * new Vector3(0, 0, -1);
        public Vector3 right => WorldRotation() * new Vector3(1, 0, 0);

        /// <summary>The world scale is worked out when read, so there is nothing to refresh.</summary>
        public void UpdateScale()
        {
        }

        Quaternion WorldRotation()
        {
            Quaternion local = new Quaternion(localRotation);
            return Parent is null ? local : Parent.WorldRotation() * local;
        }

        Vector3 TransformPoint(Vector3 point)
        {
            return position + WorldRotation() * Vector3.Scale(scale, point);
        }

        Vector3 InverseTransformPoint(Vector3 point)
        {
            return Vector3.Divide(Quaternion.Inverse(WorldRotation()) * (point - position), scale);
        }
    }
}
