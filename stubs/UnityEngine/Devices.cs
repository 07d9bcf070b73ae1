// Stand-in for the game engine's sound, animation and gizmo drawing: there is no device or renderer
// here, so each call prints one line, and a run shows what would be heard, played or drawn.
using System;

namespace UnityEngine
{
    public class AudioSource : MonoBehaviour
    {
        public AudioClip clip;

        // A source with a clip plays it when it comes on (the engine's play on awake).
        void OnEnable()
        {
            if (clip) Play();
        }

        public void Play() => Console.WriteLine("AudioSource.Play " + (clip ? clip.name : name));
        public void Stop() => Console.WriteLine("AudioSource.Stop " + name);
        public void PlayOneShot(AudioClip oneShot) => Console.WriteLine("AudioSource.PlayOneShot " + (oneShot ? oneShot.name : "no clip") + " on " + name);
    }

    public class Animator : Component
    {
        public void SetTrigger(string trigger) => Console.WriteLine("Animator.SetTrigger " + name + " " + trigger);
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawSphere(Vector3 center, float radius) =>
            Console.WriteLine("Gizmos.DrawSphere " + center + " radius " + radius.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + color);
    }
}
