// Stand-in for Unity's built-in components and assets, kept as plain state: Transform, Camera, Light, Canvas,
// AudioSource, AudioListener, Rigidbody, colliders, Renderer, Animator, Material, Sprite, Texture2D, and the
// editor attributes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Transform parent { get => parentTransform; set => SetParent(value); }
        public Transform root => parentTransform == null ? this : parentTransform.root;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }
        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
        }

        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.objects.FirstOrDefault(g => g.tag == "MainCamera" && g.activeInHierarchy)?.GetComponent<Camera>();
        public float aspect = 1.5f;
        public float farClipPlane = 1000f;
    }

    public enum LightShadows { None, Hard, Soft }
    public class Light : Behaviour { public LightShadows shadows = LightShadows.Soft; }
    public class Canvas : Behaviour { }

    public class AudioSource : Behaviour
    {
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// In Unity isPlaying turns false once a non-looping clip ends. Here it stays true until
        /// Stop is called.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioListener : Behaviour
    {
        public static bool pause;
        public static float volume = 1f;
    }

    public class Rigidbody : Component
    {
        bool sleeping;
        public Vector3 velocity, angularVelocity;
        public bool freezeRotation;
        public void ResetInertiaTensor() { }
        /// <summary>
        /// In Unity the body wakes again when forces or velocity change. Here the flag, once set,
        /// is never cleared.
        /// </summary>
        public void Sleep() => sleeping = true;
        public bool IsSleeping() => sleeping;
    }

    public class Collider : Component { }
    public struct WheelHit { }

    public class WheelCollider : Collider
    {
        /// <summary>Set by the host: whether the wheel touches the ground.</summary>
        public bool isGrounded = true;
        /// <summary>
        /// Unity fills the hit with contact data. This stub always returns an empty hit and only
        /// reports isGrounded.
        /// </summary>
        public bool GetGroundHit(out WheelHit hit) { hit = new WheelHit(); return isGrounded; }
    }

    public class Renderer : Component
    {
        /// <summary>Set by the host: whether any camera sees it.</summary>
        public bool isVisible = true;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        /// <summary>Stand-in only: the bools set, for the host's screen.</summary>
        public IEnumerable<string> Bools => bools.Select(b => b.Key + "=" + b.Value);
    }

    public class Material : Object { public Color color = Color.white; }
    public class Texture2D : Object { public int width, height; }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// <summary>
        /// The pivot argument is ignored here, whereas Unity stores it on the sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, name = texture.name };
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public class SerializeField : Attribute { }
}
