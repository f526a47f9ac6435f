// Stand-in for the Unity engine's data-only components (Camera, SpriteRenderer, LineRenderer,
// ParticleSystem, Animator, AudioSource) and assets (Sprite, AudioClip), written for this project:
// they keep their values and draw or play nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        string spriteName;

        public Sprite(string name = "")
        {
            spriteName = name;
        }

        internal override string GetName() { return spriteName; }
    }

    public class AudioClip : Object
    {
        string clipName;

        public AudioClip(string name = "")
        {
            clipName = name;
        }

        internal override string GetName() { return clipName; }
    }

    // Orthographic: the screen's height spans twice orthographicSize world units around the camera.
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (Component c in Engine.ordered)
                {
                    // A disabled camera still counts here if its object is active and tagged;
                    // Unity's Camera.main takes only an enabled camera.
                    if (c is Camera cam && !c.destroyed && c.go.activeInHierarchy && c.go.tag == "MainCamera")
                    {
                        return cam;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// The orthographic mapping is always used, ignoring the orthographic flag and the camera's
        /// rotation; Unity projects through the perspective frustum when orthographic is false.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public class LineRenderer : Component
    {
        public List<Vector3> points = new List<Vector3> { Vector3.zero, Vector3.zero };

        public int positionCount
        {
            get { return points.Count; }
            set
            {
                while (points.Count < value)
                {
                    points.Add(Vector3.zero);
                }
                points.RemoveRange(value, points.Count - value);
            }
        }

        public void SetPosition(int index, Vector3 position) { points[index] = position; }
        public Vector3 GetPosition(int index) { return points[index]; }
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public bool isPlaying = true;

        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public HashSet<string> triggers = new HashSet<string>();
        public Dictionary<string, float> floats = new Dictionary<string, float>();

        /// <summary>
        /// The name only goes into the set and nothing consumes it, so it stays set until
        /// ResetTrigger; Unity resets a trigger once a transition uses it.
        /// </summary>
        public void SetTrigger(string name) { triggers.Add(name); }
        public void ResetTrigger(string name) { triggers.Remove(name); }
        public void SetFloat(string name, float value) { floats[name] = value; }
    }

    public class AudioSource : Behaviour
    {
        float vol = 1f;
        public AudioClip clip;
        public List<AudioClip> played = new List<AudioClip>();

        public float volume
        {
            get { return vol; }
            set { vol = Mathf.Clamp01(value); }
        }

        public void PlayOneShot(AudioClip c) { played.Add(c); }
    }
}
