// Stand-in for the engine's sound, animation, text mesh and gizmo parts. Sound has no device here:
// a played clip writes "play <name>"; a gizmo icon writes where it would be drawn.
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { Debug.Log("play " + clip.name); }
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;

        /// <summary>Stand-in only: the state last played and its normalized time.</summary>
        public string StateName { get; private set; }
        public float StateTime { get; private set; }

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            StateName = stateName;
            StateTime = normalizedTime;
        }

        public void Update(float deltaTime) { StateTime += deltaTime * speed; }
    }

    public class Animation : Behaviour
    {
        string playing;

        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }

        public bool IsPlaying(string name) { return playing == name; }
    }

    public struct Keyframe
    {
        public float time, value;

        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public class AnimationCurve
    {
        readonly Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }

        /// <summary>Linear between keys, held flat before the first and after the last.</summary>
        public float Evaluate(float time)
        {
            if (keys.Length == 0)
                return 0f;
            if (time <= keys[0].time)
                return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                    return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
            return keys[keys.Length - 1].value;
        }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public static class Gizmos
    {
        public static void DrawIcon(Vector3 center, string name, bool allowScaling) { Debug.Log("DrawIcon " + name + " at " + center); }
    }
}
