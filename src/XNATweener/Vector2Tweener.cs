using Microsoft.Xna.Framework;

namespace XNATweener
{
    /// <summary>
    /// Tweens a Vector2 from a starting value to an end value over a duration in seconds, easing X
    /// and Y alike.
    /// </summary>
    public class Vector2Tweener : Tweener<Vector2>
    {
        public Vector2Tweener(Vector2 from, Vector2 to, float duration, TweeningFunction tweeningFunction)
            : base(from, to, duration, tweeningFunction)
        {
        }

        protected override Vector2 Ease(Vector2 from, Vector2 to, float elapsed, float duration) => new Vector2(
            tweeningFunction(elapsed, from.X, to.X - from.X, duration),
            tweeningFunction(elapsed, from.Y, to.Y - from.Y, duration));

        protected override float Distance(Vector2 from, Vector2 to) => Vector2.Distance(from, to);
    }
}
