// Stand-in for UnityEngine's built-in components: physics bodies (gravity, rest on the collider
// below) and colliders (with ray and sphere casts against collider bounds), Animator, audio, lights,
// renderers, materials, particles, cameras and canvases. Where nothing depends on real rendering or
// sound they keep the state scripts set.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Impulse = 1
    }

    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;

        /// <summary>An impulse on a body of mass 1: the velocity changes at once.</summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += force;
        }

        public void MovePosition(Vector3 position)
        {
            // Moves at once here; Unity moves the body there during the next physics step.
            transform.position = position;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        /// <summary>World-space axis-aligned bounds: min and max corners.</summary>
        internal virtual Vector3[] Bounds()
        {
            Vector3 p = transform.position;
            return new[] { p, p };
        }

        internal static Vector3[] Box(Transform t, Vector3 center, Vector3 extents)
        {
            Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            Vector3 max = -min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = center + new Vector3((i & 1) == 0 ? -extents.x : extents.x, (i & 2) == 0 ? -extents.y : extents.y, (i & 4) == 0 ? -extents.z : extents.z);
                Vector3 w = t.TransformPoint(corner);
                min = new Vector3(System.Math.Min(min.x, w.x), System.Math.Min(min.y, w.y), System.Math.Min(min.z, w.z));
                max = new Vector3(System.Math.Max(max.x, w.x), System.Math.Max(max.y, w.y), System.Math.Max(max.z, w.z));
            }
            return new[] { min, max };
        }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Vector3[] Bounds()
        {
            return Box(transform, center, size / 2f);
        }
    }

    public sealed class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override Vector3[] Bounds()
        {
            return Box(transform, center, new Vector3(radius, radius, radius));
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;

        internal override Vector3[] Bounds()
        {
            // Assumes the capsule lies along local Y; Unity's capsule can lie along any of the
            // three axes.
            return Box(transform, center, new Vector3(radius, System.Math.Max(height / 2f, radius), radius));
        }
    }

    /// <summary>
    /// Derives from CapsuleCollider here, so GetComponent&lt;CapsuleCollider&gt;() finds it; in
    /// Unity it derives from Collider directly and would not be found that way.
    /// </summary>
    public sealed class CharacterController : CapsuleCollider
    {
    }

    public class Collision
    {
        public Collision(Collider other)
        {
            collider = other;
        }

        public Collider collider { get; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        /// <summary>
        /// Both casts test box bounds, so a ray through the corners of a sphere's or capsule's box
        /// hits here, where Unity tests the real shape and would miss.
        /// </summary>
        public static bool Raycast(Ray ray, float maxDistance)
        {
            return Cast(ray, 0f, maxDistance);
        }

        public static bool SphereCast(Ray ray, float radius, float maxDistance)
        {
            return Cast(ray, radius, maxDistance);
        }

        /// <summary>A fixed step for each non-kinematic body: gravity, the move by velocity, and rest on
        /// the first enabled non-trigger collider below its middle (not a body's). Bodies don't touch each
        /// other; no friction or rotation.</summary>
        internal static void Simulate(float dt)
        {
            GameObject[] live = World.Objects().Where(o => o.Live).ToArray();
            Rigidbody[] bodies = live.SelectMany(o => o.components.OfType<Rigidbody>()).Where(r => !r.isKinematic).ToArray();
            if (bodies.Length == 0)
            {
                return;
            }
            Vector3[][] floors = live.SelectMany(o => o.components.OfType<Collider>())
                .Where(c => c.enabled && !c.isTrigger && c.GetComponentInParent<Rigidbody>() == null).Select(c => c.Bounds()).ToArray();
            foreach (Rigidbody body in bodies)
            {
                if (body.useGravity)
                {
                    body.velocity += new Vector3(0f, -9.81f, 0f) * dt;
                }
                Vector3 p = body.transform.position;
                Vector3[][] own = body.go.components.OfType<Collider>().Where(c => c.enabled && !c.isTrigger).Select(c => c.Bounds()).ToArray();
                float bottom = own.Length == 0 ? p.y : own.Min(b => b[0].y);
                float middle = own.Length == 0 ? p.y : (bottom + own.Max(b => b[1].y)) / 2f;
                float floor = floors.Where(b => b[1].y <= middle && p.x >= b[0].x && p.x <= b[1].x && p.z >= b[0].z && p.z <= b[1].z)
                    .Select(b => b[1].y).DefaultIfEmpty(float.NegativeInfinity).Max();
                Vector3 move = body.velocity * dt;
                if (body.velocity.y <= 0f && bottom + move.y <= floor)
                {
                    move.y = floor - bottom;
                    body.velocity.y = 0f;
                }
                body.transform.position = p + move;
            }
        }

        /// <summary>
        /// Does nothing here; in Unity the two colliders stop colliding with each other.
        /// </summary>
        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
        {
        }

        /// <summary>Slab test of the ray against each enabled collider's bounds grown by the radius;
        /// a collider that already holds the start point is not hit, as in Unity.</summary>
        static bool Cast(Ray ray, float radius, float maxDistance)
        {
            foreach (GameObject go in World.Objects().Where(o => o.Live))
            {
                foreach (Collider c in go.components.OfType<Collider>().Where(c => c.enabled))
                {
                    Vector3[] b = c.Bounds();
                    Vector3 min = b[0] - Vector3.one * radius, max = b[1] + Vector3.one * radius;
                    if (Inside(ray.origin, min, max))
                    {
                        continue;
                    }
                    if (Hit(ray, min, max, maxDistance))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        static bool Inside(Vector3 p, Vector3 min, Vector3 max)
        {
            return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
        }

        static bool Hit(Ray ray, Vector3 min, Vector3 max, float maxDistance)
        {
            float near = 0f, far = maxDistance;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z };
            float[] hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = System.Math.Max(near, System.Math.Min(t1, t2));
                far = System.Math.Min(far, System.Math.Max(t1, t2));
                if (near > far)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name)
        {
            return state == name;
        }

        /// <summary>
        /// Compares with the state name, since no tags are kept; in Unity a tag is set per state
        /// apart from its name.
        /// </summary>
        public bool IsTag(string tag)
        {
            return state == tag;
        }
    }

    /// <summary>Keeps parameters, triggers and the state last played; no animation runs.</summary>
    public sealed class Animator : Behaviour
    {
        internal Dictionary<string, bool> bools = new Dictionary<string, bool>();
        internal Dictionary<string, float> floats = new Dictionary<string, float>();
        internal HashSet<string> triggers = new HashSet<string>();
        internal Dictionary<int, string> states = new Dictionary<int, string>();
        public float speed = 1f;

        public void SetBool(string name, bool value) { bools[name] = value; }

        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }

        public void SetFloat(string name, float value) { floats[name] = value; }

        /// <summary>
        /// Triggers stay set here; in Unity a trigger is cleared once a transition uses it.
        /// </summary>
        public void SetTrigger(string name) { triggers.Add(name); }

        public void Play(string stateName) { Play(stateName, 0, 0f); }

        public void Play(string stateName, int layer, float normalizedTime) { states[layer] = stateName; }

        public void Rebind()
        {
            bools.Clear();
            floats.Clear();
            triggers.Clear();
            states.Clear();
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { state = states.TryGetValue(layerIndex, out string s) ? s : "" };
        }
    }

    public sealed class AudioClip : Object
    {
    }

    public sealed class AudioSource : Behaviour
    {
        float level = 1f;
        public AudioClip clip;
        public float pitch = 1f;

        public bool isPlaying { get; private set; }

        public float volume
        {
            get { return level; }
            set { level = Mathf.Clamp01(value); }
        }

        /// <summary>
        /// isPlaying stays true until Stop; in Unity it turns false when a clip that does not loop
        /// ends.
        /// </summary>
        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }
    }

    public sealed class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public sealed class LensFlare : Behaviour
    {
    }

    public sealed class Sprite : Object
    {
    }

    public class Material : Object
    {
        internal Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetColor(string name, Color value) { values[name] = value; }
    }

    public sealed class MaterialPropertyBlock
    {
        internal Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetFloat(string name, float value) { values[name] = value; }

        public float GetFloat(string name) { return values.TryGetValue(name, out object v) && v is float f ? f : 0f; }

        public void SetColor(string name, Color value) { values[name] = value; }

        public void SetVector(string name, Vector4 value) { values[name] = value; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        internal Material[] mats = new Material[0];
        internal Dictionary<string, object> block = new Dictionary<string, object>();

        /// <summary>
        /// Returns the stored material itself; Unity's material getter first gives this renderer
        /// its own copy of the shared material.
        /// </summary>
        public Material material
        {
            get
            {
                if (mats.Length == 0)
                {
                    mats = new[] { new Material() };
                }
                return mats[0];
            }
        }

        public Material[] materials
        {
            get { return (Material[])mats.Clone(); }
            set { mats = (Material[])value.Clone(); }
        }

        public void GetPropertyBlock(MaterialPropertyBlock properties)
        {
            properties.values = new Dictionary<string, object>(block);
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            block = new Dictionary<string, object>(properties.values);
        }
    }

    public sealed class MeshRenderer : Renderer
    {
    }

    public sealed class SpriteRenderer : Renderer
    {
    }

    public sealed class ParticleSystem : Component
    {
        internal bool emitting = true;

        public struct EmissionModule
        {
            internal ParticleSystem system;

            public bool enabled
            {
                get { return system.emitting; }
                set { system.emitting = value; }
            }
        }

        public EmissionModule emission { get { return new EmissionModule { system = this }; } }

        public bool enableEmission
        {
            get { return emitting; }
            set { emitting = value; }
        }
    }

    public enum DepthTextureMode
    {
        Depth = 1
    }

    public sealed class Camera : Behaviour
    {
        public Color backgroundColor;
        public float orthographicSize = 5f;
        public DepthTextureMode depthTextureMode;

        public static Camera main
        {
            get { return World.Behaviours().OfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera") && c.gameObject.Live); }
        }
    }

    public sealed class Canvas : Behaviour
    {
    }

    public sealed class CanvasGroup : Behaviour
    {
        float value = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;

        public float alpha
        {
            get { return value; }
            set { this.value = Mathf.Clamp01(value); }
        }
    }
}
