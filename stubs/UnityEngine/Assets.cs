// Stand-in for the Unity engine: assets (blank placeholders with a name), the renderer, animator,
// collider and audio components, and the attributes the scripts carry. Nothing is drawn or played.
using System;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Texture : Object { }

    public class AudioClip : Object { }

    public class ScriptableObject : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;
        public string text { get; }
        public override string ToString() => text;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>Records the last trigger set; there is no animation.</summary>
    public class Animator : Behaviour
    {
        public string lastTrigger;
        public void SetTrigger(string name) => lastTrigger = name;
    }

    public class Collider : Component { }

    /// <summary>A box of this size centred on the object's position; Engine sends the trigger messages.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    /// <summary>Audio is a device: the call is taken and nothing plays.</summary>
    public class AudioSource : Behaviour
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextArea : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenu : Attribute
    {
        public string fileName;
        public string menuName;
    }
}
