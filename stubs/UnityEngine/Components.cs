// Stand-in for the Unity engine's renderer, audio and analytics. Audio is a device and analytics a
// service: both print what they are given.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Renderer : Component
    {
        Material instanceMaterial;

        /// <summary>
        /// Each renderer gets its own material on first use.
        /// </summary>
        public Material material
        {
            get { return instanceMaterial ?? (instanceMaterial = new Material()); }
        }

        public Bounds bounds
        {
            get { return new Bounds(transform.position, transform.lossyScale); }
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
            Console.WriteLine("[audio] " + name + " plays " + clip?.name);
        }

        public void Pause()
        {
            Console.WriteLine("[audio] " + name + " paused " + clip?.name);
        }

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("[audio] " + name + " plays " + clip?.name);
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Console.WriteLine("[analytics] " + customEventName + ": " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
        }
    }
}
