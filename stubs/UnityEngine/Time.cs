// Stand-in for the Unity engine: Time, Random, PlayerPrefs and the coroutine waits.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Game time in seconds since the scene was loaded.</summary>
        public static float time { get { return (float)Engine.now; } }

        /// <summary>The length of the frame being played.</summary>
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        /// <summary>An int from min up to, not including, max.</summary>
        public static int Range(int min, int max)
        {
            return source.Next(min, max);
        }

        /// <summary>A float from min to max, both included.</summary>
        public static float Range(float min, float max)
        {
            return min + (float)source.NextDouble() * (max - min);
        }
    }

    /// <summary>Saved values; kept in memory for as long as the process runs.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            int value;
            values.TryGetValue(key, out value);
            return value;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    /// <summary>Yielded by a coroutine: resumes it after that many seconds of game time.</summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>Yielded by a coroutine: resumes it at the end of the frame.</summary>
    public class WaitForEndOfFrame
    {
    }
}
