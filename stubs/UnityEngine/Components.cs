// Stand-in for the game engine (Unity): the built-in components the scripts use (sound, sprites,
// 2D colliders and the point raycast, the camera, the animator). Nothing is drawn or heard; sound
// that would be heard is recorded.
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Plays clips on a channel. Remembers what it played; a clip played at a volume above 0 is
    /// recorded as heard.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public AudioClip clip;
        public readonly List<string> played = new List<string>();

        public void Play()
        {
            Heard(clip);
        }

        public void Stop()
        {
        }

        public void PlayOneShot(AudioClip clip)
        {
            Heard(clip);
        }

        void Heard(AudioClip clip)
        {
            string clipName = clip ? clip.name : "(no clip)";
            played.Add(clipName);
            if (volume > 0f)
                Recorded.Add("sound", clipName);
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> m_bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            m_bools[name] = value;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;

        public virtual bool OverlapPoint(Vector2 point)
        {
            return false;
        }
    }

    /// <summary>
    /// A box of the given size around the object's world position.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        public override bool OverlapPoint(Vector2 point)
        {
            Vector2 center = (Vector2)transform.position + offset;
            return Mathf.Abs(point.x - center.x) <= size.x * 0.5f && Mathf.Abs(point.y - center.y) <= size.y * 0.5f;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class LayerMask
    {
        static readonly string[] s_layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Item", "Object" };

        public static int NameToLayer(string layerName)
        {
            return System.Array.IndexOf(s_layers, layerName);
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// A zero-length cast: the first enabled collider, on an active object of a layer in the
        /// mask, whose box holds the point.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            foreach (GameObject go in Engine.AllObjects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
                    continue;
                foreach (Collider2D collider in go.GetComponents<Collider2D>())
                {
                    if (collider.enabled && collider.OverlapPoint(origin))
                        return new RaycastHit2D { collider = collider };
                }
            }
            return new RaycastHit2D();
        }
    }

    /// <summary>
    /// An orthographic camera: screen pixels map onto a view of twice orthographicSize in height
    /// around the camera's position.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 center = transform.position;
            float x = center.x + (position.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect;
            float y = center.y + (position.y / Screen.height - 0.5f) * 2f * orthographicSize;
            return new Vector3(x, y, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 center = transform.position;
            float x = ((position.x - center.x) / (2f * orthographicSize * aspect) + 0.5f) * Screen.width;
            float y = ((position.y - center.y) / (2f * orthographicSize) + 0.5f) * Screen.height;
            return new Vector3(x, y, 0f);
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }
}
