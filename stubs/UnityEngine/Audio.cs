// Stand-in for UnityEngine's audio types (no sound is played; state is held): not the engine.
// A playing source counts its position on unscaled time, as sound keeps playing while the game
// is paused, and stops when its clip's length has passed unless it loops.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        // Stand-in only: a blank clip of the given length in seconds.
        public AudioClip(float length)
        {
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        AudioClip clipRef;
        float volumeValue = 1f;
        float pitchValue = 1f;
        bool playing;
        float position;
        // Unscaled time up to which position has been counted.
        float countedTo;

        public bool loop;

        public AudioClip clip
        {
            get { return clipRef; }
            set
            {
                // A new clip stops what was playing.
                if (value != clipRef)
                {
                    playing = false;
                    position = 0f;
                }
                clipRef = value;
            }
        }

        public float volume
        {
            get { return volumeValue; }
            set { volumeValue = Mathf.Clamp(value, 0f, 1f); }
        }

        public float pitch
        {
            get { return pitchValue; }
            set
            {
                Advance();
                pitchValue = Mathf.Clamp(value, -3f, 3f);
            }
        }

        /// <summary>
        /// Playback position in seconds.
        /// </summary>
        public float time
        {
            get
            {
                Advance();
                return position;
            }
            set
            {
                Advance();
                position = clipRef != null ? Mathf.Clamp(value, 0f, clipRef.length) : 0f;
            }
        }

        public bool isPlaying
        {
            get
            {
                Advance();
                return playing;
            }
        }

        // Starts the clip from the beginning; with no clip nothing plays.
        public void Play()
        {
            if (clipRef == null)
            {
                playing = false;
                return;
            }
            playing = true;
            position = 0f;
            countedTo = Time.unscaledTime;
        }

        public void Stop()
        {
            playing = false;
            position = 0f;
        }

        void Advance()
        {
            float now = Time.unscaledTime;
            if (playing && clipRef != null)
            {
                position += (now - countedTo) * Mathf.Abs(pitchValue);
                if (position >= clipRef.length)
                {
                    if (loop && clipRef.length > 0f)
                    {
                        position %= clipRef.length;
                    }
                    else
                    {
                        playing = false;
                        position = 0f;
                    }
                }
            }
            countedTo = now;
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    public class AudioLowPassFilter : Behaviour
    {
        public float cutoffFrequency = 5000f;
    }
}
