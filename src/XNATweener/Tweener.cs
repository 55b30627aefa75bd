using System;

namespace XNATweener
{
    /// <summary>
    /// Tweens a float from a starting value to an end value over a duration in seconds.
    /// </summary>
    public class Tweener : Tweener<float>
    {
        public Tweener(float from, float to, float duration, TweeningFunction tweeningFunction)
            : base(from, to, duration, tweeningFunction)
        {
        }

        protected override float Ease(float from, float to, float elapsed, float duration) =>
            tweeningFunction(elapsed, from, to - from, duration);

        protected override float Distance(float from, float to) => Math.Abs(to - from);
    }
}
