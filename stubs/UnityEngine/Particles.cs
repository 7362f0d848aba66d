// Stand-in for UnityEngine's ParticleSystem (no particles; whether it plays is held): not the engine.
// A system stops playing once its duration has passed in game time.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        bool playing;
        bool paused;
        float elapsed;
        // Game time up to which elapsed has been counted.
        float countedTo;
        float rate = 10f;

        // Every system is a one-shot effect of this many seconds.
        const float duration = 5f;

        public bool isPlaying
        {
            get
            {
                Advance();
                return playing && !paused;
            }
        }

        public EmissionModule emission
        {
            get { return new EmissionModule(this); }
        }

        // Starts from the beginning, or resumes when paused; a playing system goes on.
        public void Play()
        {
            Advance();
            if (paused)
            {
                paused = false;
                playing = true;
            }
            else if (!playing)
            {
                playing = true;
                elapsed = 0f;
            }
        }

        public void Stop()
        {
            playing = false;
            paused = false;
            elapsed = 0f;
        }

        public void Pause()
        {
            Advance();
            paused = true;
        }

        void Advance()
        {
            float now = Time.time;
            if (playing && !paused)
            {
                elapsed += now - countedTo;
                if (elapsed >= duration)
                {
                    playing = false;
                    elapsed = 0f;
                }
            }
            countedTo = now;
        }

        public struct EmissionModule
        {
            ParticleSystem system;

            internal EmissionModule(ParticleSystem system)
            {
                this.system = system;
            }

            // Particles a second.
            public float rateOverTime
            {
                get { return system.rate; }
                set { system.rate = value; }
            }
        }
    }
}
