// Stands in for the engine itself as far as the scripts' host needs it: the running scene's objects
// and the frame loop (input, Awake/Start/Update, gravity, trigger and collision callbacks). Not the engine.
using System.Collections.Generic;

namespace Borealis
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<CharacterController> controllers = new List<CharacterController>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>Empties the scene and what the engine recorded, for a new scene.</summary>
        public static void Reset()
        {
            objects.Clear();
            controllers.Clear();
            touching.Clear();
            Input.Advance(new KeyCode[0]);
            Input.Advance(new KeyCode[0]);
            Time.timeScale = 1f;
            Debug.messages.Clear();
            SceneManager.Reset();
            AudioManager.Reset();
            AudioListener.current = null;
        }

        /// <summary>Runs one frame of dt seconds with the given keys held down.</summary>
        public static void Step(float dt, params KeyCode[] held)
        {
            Input.Advance(held);
            Time.deltaTime = dt * Time.timeScale;

            List<MonoBehaviour> scripts = ActiveScripts();
            foreach (MonoBehaviour script in scripts)
            {
                if (script.awoken) continue;
                script.awoken = true;
                script.Awake();
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (script.started || !script.gameObject.activeInHierarchy) continue;
                script.started = true;
                script.Start();
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (script.gameObject.activeInHierarchy) script.Update();
            }

            foreach (CharacterController controller in controllers.ToArray()) controller.Fall(Time.deltaTime);
            Touch();
        }

        /// <summary>Runs frames of dt seconds, with no key held, for the given time.</summary>
        public static void Run(float seconds, float dt = 1f / 60f)
        {
            for (float t = 0f; t < seconds; t += dt) Step(dt);
        }

        static List<MonoBehaviour> ActiveScripts()
        {
            var scripts = new List<MonoBehaviour>();
            foreach (GameObject o in objects.ToArray())
            {
                if (!o.activeInHierarchy) continue;
                foreach (Component c in o.components.ToArray())
                    if (c is MonoBehaviour script) scripts.Add(script);
            }
            return scripts;
        }

        internal static List<Collider> Colliders()
        {
            var colliders = new List<Collider>();
            foreach (GameObject o in objects)
            {
                if (!o.activeInHierarchy) continue;
                foreach (Component c in o.components)
                    if (c is Collider collider && collider.enabled) colliders.Add(collider);
            }
            return colliders;
        }

        /// <summary>Calls OnTriggerEnter/Exit for boxes that begin or end to overlap, or OnCollisionEnter when neither is a trigger.</summary>
        static void Touch()
        {
            List<Collider> colliders = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (ReferenceEquals(a.gameObject, b.gameObject) || !Physics.Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)) || touching.Contains((b, a))) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    Tell(a.gameObject, s => { if (trigger) s.OnTriggerEnter(b); else s.OnCollisionEnter(b); });
                    Tell(b.gameObject, s => { if (trigger) s.OnTriggerEnter(a); else s.OnCollisionEnter(a); });
                }
            }
            foreach (var (a, b) in touching)
            {
                if (now.Contains((a, b)) || now.Contains((b, a)) || !(a.isTrigger || b.isTrigger)) continue;
                Tell(a.gameObject, s => s.OnTriggerExit(b));
                Tell(b.gameObject, s => s.OnTriggerExit(a));
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Tell(GameObject target, System.Action<MonoBehaviour> callback)
        {
            if (!target.activeInHierarchy) return;
            foreach (Component c in target.components.ToArray())
                if (c is MonoBehaviour script) callback(script);
        }
    }
}
