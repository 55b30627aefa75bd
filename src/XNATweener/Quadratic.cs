/*
 * Quadratic easing from b to b + c over d.
 */
namespace XNATweener
{
    /// <summary>
    /// Quadratic (t^2) easing.
    /// </summary>
    public static class Quadratic
    {
        public static float EaseIn(float t, float b, float c, float d)
        {
            t /= d;
            return c * t * t + b;
        }

        public static float EaseOut(float t, float b, float c, float d)
        {
            t /= d;
            // -t(t - 2) is 2t - t², with slope 2 at the start and 0 at the end; t = 0.5 gives 0.75
            // of c.
            return -c * t * (t - 2) + b;
        }
    }
}
