// Plain stand-in for the engine and the game, which can't be had here.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
    public class MonoBehaviour
    {
        public string name;
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public class GameObject
    {
        public Transform transform = new();
        private readonly Dictionary<Type, MonoBehaviour> components = new();
        /// <summary>
        /// Adding a second component of the same type replaces the first in the dictionary, unlike
        /// Unity, which keeps both.
        /// </summary>
        public T AddComponent<T>() where T : MonoBehaviour, new() => (T)(components[typeof(T)] = new T { gameObject = this });
        /// <summary>
        /// A missing component throws KeyNotFoundException in this stub, unlike Unity, which
        /// returns null.
        /// </summary>
        public T GetComponent<T>() where T : MonoBehaviour => (T)components[typeof(T)];
    }

    public class Transform { public Vector3 position; }

    public struct Vector3 { public float x, y, z; }

    public static class Mathf { public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f); }

    public class AudioClip
    {
        public float[] data;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream, Action<float[]> read, Action<int> setPosition)
        {
            AudioClip clip = new AudioClip { data = new float[lengthSamples * channels] };
            read(clip.data);
            return clip;
        }
    }

    public class AudioSource : MonoBehaviour
    {
        public AudioClip clip;
        public bool loop, isPlaying;
        public float volume = 1;
        /// <summary>
        /// isPlaying is a writable field here, while Unity exposes it as read-only.
        /// </summary>
        public void Play() => isPlaying = true;
    }
}

public class KSPAddon : Attribute
{
    public enum Startup { Flight }
    public KSPAddon(Startup startup, bool once) { }
}

public static class KSPUtil { public static string ApplicationRootPath; }

public static class FlightGlobals
{
    public static List<CelestialBody> Bodies = new();
    public static Vessel ActiveVessel;
}

public class Vessel : MonoBehaviour { }

public class CelestialBody : MonoBehaviour
{
    public Vector3d position;

    public Vector3d GetWorldSurfacePosition(double lat, double lon, double alt)
    {
        double a = lat * Math.PI / 180, o = lon * Math.PI / 180, r = alt * Math.Cos(a);
        return new Vector3d(position.x + r * Math.Cos(o), position.y + alt * Math.Sin(a), position.z + r * Math.Sin(o));
    }
}

public struct Vector3d
{
    public double x, y, z;
    public Vector3d(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }
    public static double Distance(Vector3d a, Vector3d b) => Math.Sqrt(Math.Pow(a.x - b.x, 2) + Math.Pow(a.y - b.y, 2) + Math.Pow(a.z - b.z, 2));
    public static implicit operator Vector3d(Vector3 v) => new Vector3d(v.x, v.y, v.z);
    public static explicit operator Vector3(Vector3d v) => new Vector3 { x = (float)v.x, y = (float)v.y, z = (float)v.z };
}
