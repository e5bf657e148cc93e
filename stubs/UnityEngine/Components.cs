// Stand-in for the Unity engine: the built-in components that the scripts use.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class Material
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        internal override Component CopyState()
        {
            Renderer copy = (Renderer)MemberwiseClone();
            copy.material = new Material { mainTexture = material.mainTexture };
            return copy;
        }
    }
    public class MeshRenderer : Renderer { }

    /// <summary>A sphere of its radius around its transform.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public float radius = 0.5f;
    }
    /// <summary>
    /// Only the radius is kept, so a capsule acts as a sphere with no height or direction, unlike
    /// Unity's CapsuleCollider.
    /// </summary>
    public class CapsuleCollider : Collider { }

    [System.Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity = Vector3.zero;
        public float mass = 1f;
        public bool useGravity = true;
        public RigidbodyConstraints constraints = RigidbodyConstraints.None;
        public Vector3 torque = Vector3.zero;
        /// <summary>Only stored: nothing here spins.</summary>
        public void AddRelativeTorque(float x, float y, float z) { torque = torque + new Vector3(x, y, z); }

        internal void Step(float dt)
        {
            if (useGravity) velocity = velocity + new Vector3(0, -9.81f * dt, 0);
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
            Vector3 p = transform.position + velocity * dt;
            // Any body falling to y 0 stops there with no ground collider, unlike Unity, where
            // only colliders stop a Rigidbody; the freeze-rotation flags have no effect here.
            if (p.y <= 0f && velocity.y <= 0f)
            {
                // Resting on the ground plane.
                p.y = 0f;
                velocity = Vector3.zero;
            }
            transform.position = p;
        }
    }

    public struct AnimatorStateInfo
    {
        public int nameHash;
    }

    /// <summary>
    /// Its controller is the table of Status values and states that the scene hands in; at the
    /// animator step the state becomes the one the table gives for the current Status.
    /// </summary>
    public class Animator : Behaviour
    {
        public IDictionary<int, string> controller = new Dictionary<int, string>();
        public string state = "aiming";
        Dictionary<string, int> integers = new Dictionary<string, int>();

        public void SetInteger(string name, int value) { integers[name] = value; }
        public int GetInteger(string name) { int v; integers.TryGetValue(name, out v); return v; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { nameHash = StringToHash("Base Layer." + state) };
        }
        internal void Step()
        {
            string next;
            if (controller.TryGetValue(GetInteger("Status"), out next)) state = next;
        }
        internal override Component CopyState()
        {
            Animator copy = (Animator)base.CopyState();
            copy.integers = new Dictionary<string, int>(integers);
            return copy;
        }
        public static int StringToHash(string name)
        {
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in name) { h ^= c; h *= 16777619; }
                return (int)h;
            }
        }
    }

    /// <summary>No navmesh: while it moves, the transform goes straight at the goal.</summary>
    public class NavMeshAgent : Behaviour
    {
        public bool updatePosition = true, updateRotation = true;
        public float speed = 3.5f, radius = 0.5f, angularSpeed = 120f, acceleration = 8f, height = 2f, baseOffset;
        public Vector3 destination;
        public bool hasPath, isStopped;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            isStopped = false;
            return true;
        }
        public void Stop(bool stopUpdates) { isStopped = true; }
        public void ResetPath() { hasPath = false; }

        internal void Step(float dt)
        {
            if (!enabled || !hasPath || isStopped || !updatePosition) return;
            Vector3 from = transform.position;
            Vector3 flat = new Vector3(destination.x - from.x, 0, destination.z - from.z);
            // The turn snaps at once, and full speed is reached at once; angularSpeed,
            // acceleration, radius and height go unused here, unlike Unity's agent.
            if (updateRotation && flat.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(flat);
            transform.position = Vector3.MoveTowards(from, destination, speed * dt);
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        /// <summary>
        /// Play only logs the object's name, and no clip is heard, unlike Unity.
        /// </summary>
        public void Play() { isPlaying = true; Debug.Log("sound: " + name); }
        public void Stop() { isPlaying = false; }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying;
        public bool Play() { isPlaying = true; return true; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
    }

    public class TerrainData
    {
        public Vector3 size;
    }

    public class Terrain : Behaviour
    {
        public TerrainData terrainData = new TerrainData();
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null) return c;
                }
                return null;
            }
        }
        /// <summary>Perspective from the camera's transform and fieldOfView; pixels from the bottom-left.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float t = Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2);
            float nx = position.x / Screen.width * 2 - 1, ny = position.y / Screen.height * 2 - 1;
            Vector3 local = new Vector3(nx * t * Screen.width / Screen.height, ny * t, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }
}
