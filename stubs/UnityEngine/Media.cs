// Stand-in for the Unity engine: camera, sound, animation and physics parts; they print what would be heard or seen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            // Takes the first active object with any Camera, without the MainCamera tag Unity
            // requires.
            get { return Engine.objects.Find(go => go.m_bActive && go.GetComponent<Camera>() != null)?.GetComponent<Camera>(); }
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool loop;

        public float volume = 1f;

        public void Play()
        {
            // Only prints the clip's name; no sound is played.
            Console.WriteLine("sound " + clip.name);
        }

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound " + clip.name);
        }
    }

    public class Animation : Behaviour
    {
        public void Play(string animation)
        {
            Console.WriteLine("animation " + animation);
        }
    }

    // Keeps what it is set.
    public class Animator : Behaviour
    {
        private readonly Dictionary<int, float> m_LayerWeights = new Dictionary<int, float>();

        private readonly Dictionary<int, float> m_Floats = new Dictionary<int, float>();

        public static int StringToHash(string name)
        {
            return name.GetHashCode();
        }

        public void SetLayerWeight(int layerIndex, float weight)
        {
            m_LayerWeights[layerIndex] = weight;
        }

        public float GetLayerWeight(int layerIndex)
        {
            return m_LayerWeights.GetValueOrDefault(layerIndex);
        }

        public void SetFloat(int id, float value)
        {
            m_Floats[id] = value;
        }

        public float GetFloat(int id)
        {
            return m_Floats.GetValueOrDefault(id);
        }
    }

    // Every collider is a sphere here.
    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public GameObject gameObject;
    }
}
