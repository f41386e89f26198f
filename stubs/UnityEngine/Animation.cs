// A plain stand-in for the Unity engine, written for this project: the legacy Animation component
// keeps its clips, their states and the name of the clip last played. Nothing is animated.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2
    }

    public enum AnimationBlendMode
    {
        Blend = 0
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
    }

    public class AnimationState
    {
        private readonly List<Transform> m_MixingTransforms = new List<Transform>();

        public string name { get; set; }
        public AnimationClip clip { get; set; }
        public bool enabled { get; set; }
        public float weight { get; set; }
        public WrapMode wrapMode { get; set; }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public int layer { get; set; }
        public AnimationBlendMode blendMode { get; set; }

        /// <summary>The clip's length in seconds (0 when the state has no clip).</summary>
        public float length { get { return clip != null ? clip.length : 0f; } }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }

        public float normalizedSpeed
        {
            get { return length > 0f ? speed / length : speed; }
            set { speed = length > 0f ? value * length : value; }
        }

        public void AddMixingTransform(Transform mix) { AddMixingTransform(mix, true); }
        public void AddMixingTransform(Transform mix, bool recursive)
        {
            if (mix != null && !m_MixingTransforms.Contains(mix)) m_MixingTransforms.Add(mix);
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        // Clips by name (copied with the object); the states are this component's own.
        private string[] m_ClipNames = new string[0];
        private AnimationClip[] m_Clips = new AnimationClip[0];
        private readonly List<AnimationState> m_States = new List<AnimationState>();
        private string m_Playing;

        public AnimationClip clip { get; set; }
        public WrapMode wrapMode { get; set; }

        /// <summary>The name of the clip last played or cross-faded (null before any).</summary>
        public string lastPlayed { get; private set; }


        /// <summary>The state of that clip; a state is made for a name not seen before, as if the clip were there.</summary>
        public AnimationState this[string name]
        {
            get
            {
                AnimationState s = Find(name);
                if (s == null)
                {
                    AnimationClip c = GetClip(name);
                    s = new AnimationState { name = name, clip = c, wrapMode = c != null && c.wrapMode != WrapMode.Default ? c.wrapMode : wrapMode };
                    m_States.Add(s);
                }
                return s;
            }
        }

        private AnimationState Find(string name)
        {
            foreach (AnimationState s in m_States)
                if (s.name == name) return s;
            return null;
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            List<string> names = new List<string>(m_ClipNames);
            List<AnimationClip> clips = new List<AnimationClip>(m_Clips);
            int i = names.IndexOf(newName);
            if (i >= 0) clips[i] = clip; else { names.Add(newName); clips.Add(clip); }
            m_ClipNames = names.ToArray();
            m_Clips = clips.ToArray();
            AnimationState s = Find(newName);
            if (s != null) s.clip = clip;
            if (this.clip == null) this.clip = clip;
        }

        public AnimationClip GetClip(string name)
        {
            int i = Array.IndexOf(m_ClipNames, name);
            return i >= 0 ? m_Clips[i] : null;
        }

        public bool Play() { return clip != null ? Play(clip.name) : Start(lastPlayed); }
        public bool Play(string animation) { return Start(animation); }

        public void CrossFade(string animation) { Start(animation); }
        public void CrossFade(string animation, float fadeLength) { Start(animation); }


        private bool Start(string animation)
        {
            if (animation == null) return false;
            AnimationState s = this[animation];
            s.enabled = true;
            s.weight = 1f;
            s.time = 0f;
            m_Playing = animation;
            lastPlayed = animation;
            return true;
        }



        public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }
    }
}
