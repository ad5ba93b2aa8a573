// Stand-in for Unity's built-in components and assets: camera, canvas, renderers, audio (the
// audio device is a line on standard output naming the clip), sprites and textures. Not Unity's
// code; only the members that the game calls.
using System;
using System.Buffers.Binary;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public static Camera main => FindObjectOfType<Camera>();
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public sealed class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
        public RenderMode renderMode { get; set; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
    }

    public class Renderer : Component
    {
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public sealed class PolygonCollider2D : Behaviour
    {
    }

    public sealed class AudioClip : Object
    {
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }

    public sealed class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            if (AudioListener.volume > 0)
            {
                Console.WriteLine("[sound] " + clip.name);
            }
        }
    }

    public enum TextureFormat { DXT1 }

    public class Texture : Object
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>Takes the size from a PNG's header, as decoding it would.</summary>
        internal void ReadPng(byte[] png)
        {
            if (png != null && png.Length >= 24)
            {
                width = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16));
                height = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20));
            }
        }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect };
        }
    }
}
