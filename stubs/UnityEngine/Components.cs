// Stand-in for the Unity engine's built-in components and assets that the scripts touch:
// Animation, ParticleSystem, CanvasGroup, Sprite, Texture2D, ScreenCapture, PhysicMaterial,
// AudioClip and AudioSource. Nothing is drawn or heard.
using System.Text;

namespace UnityEngine
{
    // Plays for a fixed 1 s of scaled time.
    public class Animation : Behaviour
    {
        private float end = -1;

        public bool isPlaying { get { return Time.time < end; } }

        public void Play() { end = Time.time + 1; }
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
    }

    public class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1;
    }

    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; private set; }
        public int height { get; private set; }

        // A placeholder: JPEG start and end markers around a comment naming the size.
        public byte[] EncodeToJPG()
        {
            byte[] text = Encoding.ASCII.GetBytes("placeholder " + width + "x" + height);
            byte[] jpg = new byte[text.Length + 8];
            jpg[0] = 0xFF; jpg[1] = 0xD8; jpg[2] = 0xFF; jpg[3] = 0xFE;
            jpg[4] = (byte)((text.Length + 2) >> 8); jpg[5] = (byte)(text.Length + 2);
            text.CopyTo(jpg, 6);
            jpg[jpg.Length - 2] = 0xFF; jpg[jpg.Length - 1] = 0xD9;
            return jpg;
        }
    }

    public static class ScreenCapture
    {
        public static Texture2D CaptureScreenshotAsTexture() { return new Texture2D(Screen.width, Screen.height); }
    }

    public class PhysicMaterial : Object
    {
        public float bounciness { get; set; }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { }

        public void Stop() { }
    }
}
