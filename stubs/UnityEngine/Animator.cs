// Stand-in for Unity's Animator, written for this project: it holds its parameters and plays the
// clips that the host gives it, each a parameter value that starts it and events at times.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Component
    {
        class Clip
        {
            public string parameter;
            public int value;
            public (float time, string name)[] events;
        }

        List<Clip> clips = new List<Clip>();
        Dictionary<string, int> values = new Dictionary<string, int>();
        Clip playing;
        float time;
        bool running;

        /// <summary>
        /// Host side: a clip that starts when the parameter is set to the value (a null parameter: when
        /// the object becomes active) and calls its events by name, each once, at their times.
        /// </summary>
        public void AddClip(string parameter, int value, params (float time, string name)[] events)
        {
            clips.Add(new Clip { parameter = parameter, value = value, events = events });
        }

        public void SetBool(string name, bool value) => SetInteger(name, value ? 1 : 0);

        public bool GetBool(string name) => GetInteger(name) != 0;

        public int GetInteger(string name) => values.TryGetValue(name, out int v) ? v : 0;

        public void SetInteger(string name, int value)
        {
            values[name] = value;
            if (playing != null && playing.parameter == name && playing.value != value)
            {
                playing = null;
            }
            if (playing == null)
            {
                Play(clips.Find(c => c.parameter == name && c.value == value));
            }
        }

        void Play(Clip clip)
        {
            playing = clip;
            time = 0f;
        }

        internal void Stop()
        {
            playing = null;
            running = false;
        }

        internal void Tick(float dt)
        {
            if (!running)
            {
                running = true;
                Play(playing ?? clips.Find(c => c.parameter == null));
            }
            Clip clip = playing;
            if (clip == null)
            {
                return;
            }
            float before = time;
            time += dt;
            foreach (var e in clip.events)
            {
                if (e.time > before && e.time <= time)
                {
                    gameObject.SendMessage(e.name);
                    if (playing != clip)
                    {
                        return;
                    }
                }
            }
        }

        internal override Component Copy()
        {
            Animator copy = (Animator)base.Copy();
            copy.values = new Dictionary<string, int>(values);
            copy.Stop();
            return copy;
        }
    }
}
