// Stand-in for Unity's built-in components: box colliders and a raycast against them, an
// orthographic camera, renderers, sprites, animators and particle systems. Nothing is drawn;
// each keeps the state the game sets so the host can report it.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour { }

    /// <summary>An axis-aligned box of size times the object's scale, centred on it.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal bool Hit(Ray ray, out float distance)
        {
            float near = 0, far = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            var c = transform.position; var s = transform.localScale;
            float[] lo = { c.x - size.x * s.x / 2, c.y - size.y * s.y / 2, c.z - size.z * s.z / 2 };
            float[] hi = { c.x + size.x * s.x / 2, c.y + size.y * s.y / 2, c.z + size.z * s.z / 2 };
            distance = 0;
            for (var i = 0; i < 3; i++)
            {
                if (d[i] == 0)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return false;
            }
            distance = near;
            return true;
        }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Contains(Vector3 p)
        {
            var c = transform.position; var s = transform.localScale;
            return Math.Abs(p.x - c.x) <= size.x * s.x / 2 && Math.Abs(p.y - c.y) <= size.y * s.y / 2;
        }
    }

    public static class Physics
    {
        /// <summary>The nearest enabled 3D box collider the ray meets within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            hit.distance = float.MaxValue;
            foreach (var c in Host.Enabled<BoxCollider>())
                if (c.Hit(ray, out var d) && d <= maxDistance && d < hit.distance) { hit.collider = c; hit.distance = d; }
            return hit.collider != null;
        }
    }

    /// <summary>An orthographic camera looking along +z.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => Host.Enabled<Camera>().FirstOrDefault();
        public static Camera[] allCameras => Host.Enabled<Camera>().ToArray();
        public static int allCamerasCount => allCameras.Length;

        float HalfWidth => orthographicSize * Screen.width / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (2 * p.x / Screen.width - 1) * HalfWidth, c.y + (2 * p.y / Screen.height - 1) * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(((p.x - c.x) / HalfWidth + 1) * Screen.width / 2, ((p.y - c.y) / orthographicSize + 1) * Screen.height / 2, p.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y)), new Vector3(0, 0, 1));
    }

    public class Renderer : Behaviour { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Sprite : Object { }

    /// <summary>Plays nothing: it records the state it was last told to play.</summary>
    public class Animator : Behaviour
    {
        public string lastPlayed { get; private set; }
        public void Play(string stateName) => lastPlayed = stateName;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}
