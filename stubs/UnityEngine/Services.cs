// Stand-in for the Unity engine's services: PlayerPrefs (kept in memory for the run), Debug,
// Handheld and Application (no device, no browser: each writes a line), Physics with sphere
// colliders, and the inspector attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, object> saved = new SortedDictionary<string, object>();

        /// <summary>
        /// Every saved key with its value, for the host to list.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, object>> All
        {
            get { return saved; }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return saved.TryGetValue(key, out object value) && value is int number ? number : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            saved[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return saved.TryGetValue(key, out object value) && value is string text ? text : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            saved[key] = value;
        }

        public static void DeleteAll()
        {
            saved.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        /// <summary>
        /// Draws nothing: there is no renderer.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Console.WriteLine("[device] vibrate");
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("[browser] open " + url);
        }
    }

    /// <summary>
    /// A sphere round its object's position.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public float radius = 0.5f;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest active collider along the ray within maxDistance; one round the origin is not
        /// hit.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            foreach (GameObject go in Engine.Objects)
            {
                Collider collider = go.GetComponent<Collider>();
                if (collider == null || !collider.enabled || !go.activeInHierarchy)
                    continue;
                Vector3 toCentre = go.transform.position - origin;
                float along = Vector3.Dot(toCentre, dir);
                float radius2 = collider.radius * collider.radius;
                float miss2 = toCentre.sqrMagnitude - along * along;
                if (toCentre.sqrMagnitude <= radius2 || along < 0 || miss2 > radius2)
                    continue;
                float distance = along - (float)Math.Sqrt(radius2 - miss2);
                if (distance <= maxDistance && (hitInfo.collider == null || distance < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = collider, distance = distance };
            }
            return hitInfo.collider != null;
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
