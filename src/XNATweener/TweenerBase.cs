using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace XNATweener
{
    /// <summary>
    /// Tweens a T from a starting value to an end value over a duration in seconds; Tweener and
    /// Vector2Tweener say how a T eases and how far apart two are.
    /// </summary>
    public abstract class Tweener<T> : ITweener<T>
    {
        private T from, to, position;
        private float duration, elapsed;
        protected readonly TweeningFunction tweeningFunction;

        /// <summary>
        /// Creates a tweener that starts playing at once.
        /// </summary>
        protected Tweener(T from, T to, float duration, TweeningFunction tweeningFunction)
        {
            this.tweeningFunction = tweeningFunction;
            Set(from, to, duration);
        }

        public event EndHandler Ended;
        public event PositionChangedHandler<T> PositionChanged;

        public T Position
        {
            get { return position; }
            private set
            {
                if (!EqualityComparer<T>.Default.Equals(position, value))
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
                Position = Ease(from, to, elapsed, duration);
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

        public void Reset(T to) { Set(Position, to, duration); }
        public void Reset(T to, TimeSpan duration) { Set(Position, to, (float)duration.TotalSeconds); }
        public void Reset(T to, float speed) { Reset(Position, to, speed); }
        public void Reset(T from, T to, TimeSpan duration) { Set(from, to, (float)duration.TotalSeconds); }
        public void Reset(T from, T to, float speed) { Set(from, to, Distance(from, to) / speed); }

        /// <summary>
        /// The value eased from from toward to after elapsed of duration seconds.
        /// </summary>
        protected abstract T Ease(T from, T to, float elapsed, float duration);
        protected abstract float Distance(T from, T to);

        private void Set(T from, T to, float duration)
        {
            this.from = from;
            this.to = to;
            this.duration = duration;
            Reset();
        }
    }
}
