/*
 * Bounce easing from b at t = 0 to b + c at t = d. The curve is four parabolas, each of curvature
 * 7.5625 (2.75 squared), that touch the end value from below and dip to 0.75, 0.9375 and 0.984375
 * of c in turn.
 */
namespace XNATweener
{
    /// <summary>
    /// Bounce easing: decaying parabolic bounces.
    /// </summary>
    public static class Bounce
    {
        public static float EaseOut(float t, float b, float c, float d)
        {
            t /= d;
            if (t < 1 / 2.75f)
            {
                return c * (7.5625f * t * t) + b;
            }
            if (t < 2 / 2.75f)
            {
                t -= 1.5f / 2.75f;
                return c * (7.5625f * t * t + 0.75f) + b;
            }
            if (t < 2.5f / 2.75f)
            {
                t -= 2.25f / 2.75f;
                return c * (7.5625f * t * t + 0.9375f) + b;
            }
            // At t = d the last parabola gives 0.015625 + 0.984375 = 1, so the result is b + c.
            t -= 2.625f / 2.75f;
            return c * (7.5625f * t * t + 0.984375f) + b;
        }
    }
}
