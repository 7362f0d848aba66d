// Stand-in for UnityEngine's ParticleSystem (no particles; whether it plays is held): not the engine.
// A system that does not loop stops playing once its duration has passed in game time.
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

        // Stand-in settings for the builder of a scene: one-shot effects of 5 s unless set to loop.
        internal bool looping;
        internal float duration = 5f;

        public bool isPlaying
        {
            get
            {
                Advance();
                return playing && !paused;
            }
        }

        public MainModule main
        {
            get { return new MainModule(this); }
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
                if (!looping && elapsed >= duration)
                {
                    playing = false;
                    elapsed = 0f;
                }
            }
            countedTo = now;
        }

        public struct MainModule
        {
            ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public bool loop
            {
                get { return system.looping; }
                set { system.looping = value; }
            }

            public float duration
            {
                get { return system.duration; }
                set { system.duration = value; }
            }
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
