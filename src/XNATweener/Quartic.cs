/*
 * Quartic easing from b to b + c over d.
 */
namespace XNATweener
{
    /// <summary>
    /// Quartic (t^4) easing.
    /// </summary>
    public static class Quartic
    {
        public static float EaseIn(float t, float b, float c, float d)
        {
            t /= d;
            return c * t * t * t * t + b;
        }

        public static float EaseOut(float t, float b, float c, float d)
        {
            // Shifting t to t/d - 1 mirrors EaseIn as 1 - (t - 1)^4, so halfway gives 0.9375 of c.
            t = t / d - 1;
            return -c * (t * t * t * t - 1) + b;
        }
    }
}
