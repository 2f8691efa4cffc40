// Stand-in for the Unity engine and TextMeshPro: assets, renderers, sound, cameras and text.
using System;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioSource : Component
    {
        // nothing is heard here: the clip's name is written out, a line a sound
        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null) Console.WriteLine(clip.name);
        }
    }

    public class Camera : Component
    {
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
    }
}

namespace TMPro
{
    public class TextMeshPro : UnityEngine.Component
    {
        public string text = "";
        public UnityEngine.Color color = UnityEngine.Color.white;
    }
}
