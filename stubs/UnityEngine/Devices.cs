// Stand-ins for Unity's devices and assets: sound and vibration print a line to standard output,
// art (sprites, materials, renderers, particles, animators, canvases) is a named blank placeholder
// that holds its values, physics is spheres, and the Android bridge is there for the compiler only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        bool Silent => !enabled || !gameObject.activeInHierarchy;

        public void Play()
        {
            if (Silent) return;
            isPlaying = true;
            Console.WriteLine("sound: " + clip?.name);
        }
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
        public void PlayOneShot(AudioClip shot)
        {
            if (!Silent) Console.WriteLine("sound: " + shot?.name);
        }
    }

    public static class Handheld
    {
        public static void Vibrate() => Console.WriteLine("vibrate");
    }

    public class Sprite : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material() { }
        public Material(Material source)
        {
            name = source.name; color = source.color; mainTextureOffset = source.mainTextureOffset;
            colors = new Dictionary<string, Color>(source.colors);
        }
        public void SetColor(string propertyName, Color value) => colors[propertyName] = value;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial = new Material();
        [NonSerialized] Material own;
        /// <summary>This renderer's own copy of the shared material, made on first use.</summary>
        public Material material => own ??= new Material(sharedMaterial);
    }

    public class MeshRenderer : Renderer { }
    public class MeshFilter : Component { }
    public class ParticleSystemRenderer : Renderer { }
    public class Canvas : Behaviour { }

    public class ParticleSystem : MonoBehaviour
    {
        public bool playOnAwake = true, loop;
        public float duration = 1;
        [NonSerialized] float? start;

        void Awake() { if (playOnAwake) Play(); }
        public void Play() => start = Time.time;
        public void Stop() => start = null;
        public bool isEmitting => start.HasValue && (loop || Time.time - start < duration);
        public bool IsAlive(bool withChildren) => isEmitting;
    }

    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0;
    }

    /// <summary>A sphere; two enabled colliders on active objects that start to overlap raise OnTriggerEnter.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public Vector3 center;
        public float radius = 0.5f;
        internal Vector3 Center => transform.TransformPoint(center);
        internal float Radius
        {
            get { var s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        }
    }

    public class Rigidbody : Component
    {
        public void MovePosition(Vector3 position) => transform.position = position;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    /// <summary>The Android bridge, for the compiler only: nothing here reaches it off Android.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public void Call(string methodName, params object[] args) => throw new PlatformNotSupportedException();
        public T Call<T>(string methodName, params object[] args) => throw new PlatformNotSupportedException();
        public T GetStatic<T>(string fieldName) => throw new PlatformNotSupportedException();
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) => throw new PlatformNotSupportedException();
    }
}
