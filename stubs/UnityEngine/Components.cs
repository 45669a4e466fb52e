// Stand-in for the Unity engine (UnityEngine): components that only keep state (lights, cameras,
// canvases, rigidbodies, animators, renderers, audio, sphere colliders) and placeholder art.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Light : Behaviour { }
    public class Canvas : Behaviour { }
    public class CanvasGroup : Component { public bool interactable = true; }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.objects.Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>())
            .FirstOrDefault(c => c != null && c.isActiveAndEnabled);
    }

    [System.Flags]
    public enum RigidbodyConstraints { None = 0, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
        public bool isKinematic;
    }

    public class Animator : Behaviour
    {
        internal List<string> triggers = new List<string>();
        internal Dictionary<string, bool> bools = new Dictionary<string, bool>();
        /// <summary>
        /// Triggers pile up in this list and are never consumed, unlike Unity's Animator, where the
        /// transition that uses a trigger resets it.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);
        public void SetBool(string name, bool value) => bools[name] = value;
        internal override Component Clone()
        {
            var a = (Animator)base.Clone();
            a.triggers = new List<string>(triggers);
            a.bools = new Dictionary<string, bool>(bools);
            return a;
        }
    }

    /// <summary>
    /// Unity's Collider has no radius; only SphereCollider does.
    /// </summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class Collision { public Collider collider; }

    public class Texture : Object { public Texture(string name) { this.name = name; } }
    public class Sprite : Object { public Sprite(string name) { this.name = name; } }
    public class Material { public Texture mainTexture; }

    public class Renderer : Component
    {
        public Material material = new Material();
        internal override Component Clone()
        {
            var r = (Renderer)base.Clone();
            r.material = new Material { mainTexture = material.mainTexture };
            return r;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public static class AudioListener { public static bool pause; }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }

    public class Image : Behaviour
    {
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
        public Sprite sprite;
    }
}
