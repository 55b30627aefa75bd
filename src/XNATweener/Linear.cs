/*
 * Both methods give the same straight line: with b = 0, c = 10 and d = 4, t = 1 gives 2.5.
 */
namespace XNATweener
{
    /// <summary>
    /// Linear easing: constant speed.
    /// </summary>
    public static class Linear
    {
        public static float EaseNone(float t, float b, float c, float d)
        {
            return c * t / d + b;
        }

        public static float EaseIn(float t, float b, float c, float d)
        {
            return c * t / d + b;
        }
    }
}
