using System;
using Microsoft.Xna.Framework;

namespace XNATweener
{
    /// <summary>
    /// Tweens a float from a starting value to an end value over a duration in seconds.
    /// </summary>
    public class Tweener : ITweener<float>
    {
        private float from, to, duration, elapsed, position;
        private readonly TweeningFunction tweeningFunction;

        /// <summary>
        /// Creates a tweener that starts playing at once.
        /// </summary>
        public Tweener(float from, float to, float duration, TweeningFunction tweeningFunction)
        {
            this.tweeningFunction = tweeningFunction;
            Set(from, to, duration);
        }

        public event EndHandler Ended;
        public event PositionChangedHandler<float> PositionChanged;

        public float Position
        {
            get { return position; }
            private set
            {
                if (position != value)
                {
                    position = value;
                    PositionChanged?.Invoke(value);
                }
            }
        }

        public bool Playing { get; private set; }
        public bool Running => Playing;

        public void Update(GameTime gameTime)
        {
            if (!Playing)
            {
                return;
            }
            elapsed += (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (elapsed < duration)
            {
                Position = tweeningFunction(elapsed, from, to - from, duration);
                return;
            }
            elapsed = duration;
            Position = to;
            Playing = false;
            Ended?.Invoke();
        }

        /// <summary>
        /// Resumes play; a finished tween stays finished.
        /// </summary>
        public void Play() { Playing = elapsed < duration; }
        public void Pause() { Playing = false; }
        public void Start() { Play(); }
        public void Stop() { Pause(); }

        public void Reset()
        {
            elapsed = 0;
            Position = from;
            Playing = true;
        }

        public void Restart() { Reset(); }

        public void Reverse()
        {
            (from, to) = (to, from);
            elapsed = duration - elapsed;
            Playing = true;
        }

        public void Reset(float to) { Set(Position, to, duration); }
        public void Reset(float to, TimeSpan duration) { Set(Position, to, (float)duration.TotalSeconds); }
        public void Reset(float to, float speed) { Reset(Position, to, speed); }
        public void Reset(float from, float to, TimeSpan duration) { Set(from, to, (float)duration.TotalSeconds); }
        public void Reset(float from, float to, float speed) { Set(from, to, Math.Abs(to - from) / speed); }

        private void Set(float from, float to, float duration)
        {
            this.from = from;
            this.to = to;
            this.duration = duration;
            Reset();
        }
    }
}
