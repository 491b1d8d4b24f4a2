// Stand-in for the Unity engine, written from the scripts' calls to let them run outside Unity;
// it is not Unity's code. The components the scripts use: nothing is drawn, animated or heard.
using System;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        /// <summary>
        /// The first active camera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (var obj in Engine.scene)
                    if (obj.activeInHierarchy && obj.GetComponent<Camera>() is Camera camera && camera.enabled)
                        return camera;
                return null;
            }
        }

        public float aspect { get; set; } = 1;

        public float orthographicSize { get; set; } = 5;

        /// <summary>
        /// There is no screen: the host gives the mouse in world units, so the point comes back
        /// unchanged.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public sealed class Sprite : Object
    {
    }

    public sealed class SpriteRenderer : Component
    {
        public bool enabled { get; set; } = true;

        public Sprite sprite { get; set; }
    }

    public sealed class TextMesh : Component
    {
        public string text { get; set; } = string.Empty;
    }

    public sealed class Animator : Behaviour
    {
        /// <summary>
        /// The host's side: the state last asked for. Nothing animates.
        /// </summary>
        public string state { get; private set; }

        public void Play(string stateName) => state = stateName;

        public void CrossFade(string stateName, float normalizedTransitionDuration) => state = stateName;
    }

    public sealed class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// No sound is made.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class Collider2D : Behaviour
    {
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>
        /// Only the zero direction that the scripts pass: the first active box collider, in the
        /// order its object was made, that overlaps the cast box on a layer in layerMask.
        /// </summary>
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            foreach (var obj in Engine.scene)
            {
                var box = obj.GetComponent<BoxCollider2D>();
                var at = obj.transform.position;
                if (box && box.enabled && obj.activeInHierarchy && (layerMask & 1 << obj.layer) != 0
                    && Mathf.Abs(at.x - origin.x) * 2 < size.x + box.size.x
                    && Mathf.Abs(at.y - origin.y) * 2 < size.y + box.size.y)
                    return new RaycastHit2D { collider = box };
            }
            return default(RaycastHit2D);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SpaceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TextAreaAttribute : Attribute
    {
    }
}
