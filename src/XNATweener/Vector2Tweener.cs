using System;
using Microsoft.Xna.Framework;

namespace XNATweener
{
    /// <summary>
    /// Tweens a Vector2 from a starting value to an end value over a duration in seconds.
    /// </summary>
    public class Vector2Tweener : ITweener<Vector2>
    {
        private Vector2 from, to, position;
        private float duration, elapsed;
        private readonly TweeningFunction tweeningFunction;

        /// <summary>
        /// Creates a tweener that starts playing at once.
        /// </summary>
        public Vector2Tweener(Vector2 from, Vector2 to, float duration, TweeningFunction tweeningFunction)
        {
            this.tweeningFunction = tweeningFunction;
            Set(from, to, duration);
        }

        public event EndHandler Ended;
        public event PositionChangedHandler<Vector2> PositionChanged;

        public Vector2 Position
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
                Position = new Vector2(
                    tweeningFunction(elapsed, from.X, to.X - from.X, duration),
                    tweeningFunction(elapsed, from.Y, to.Y - from.Y, duration));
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

        public void Reset(Vector2 to) { Set(Position, to, duration); }
        public void Reset(Vector2 to, TimeSpan duration) { Set(Position, to, (float)duration.TotalSeconds); }
        public void Reset(Vector2 to, float speed) { Reset(Position, to, speed); }
        public void Reset(Vector2 from, Vector2 to, TimeSpan duration) { Set(from, to, (float)duration.TotalSeconds); }
        public void Reset(Vector2 from, Vector2 to, float speed) { Set(from, to, Vector2.Distance(from, to) / speed); }

        private void Set(Vector2 from, Vector2 to, float duration)
        {
            this.from = from;
            this.to = to;
            this.duration = duration;
            Reset();
        }
    }
}
