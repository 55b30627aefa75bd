/*
 * Exponential easing from b to b + c over d, with each end returned directly.
 */
using System;

namespace XNATweener
{
    /// <summary>
    /// Exponential (2^10t) easing.
    /// </summary>
    public static class Exponential
    {
        public static float EaseIn(float t, float b, float c, float d)
        {
            // The formula gives b + c/1024 at t = 0, so that case returns b instead.
            return t == 0 ? b : c * (float)Math.Pow(2, 10 * (t / d - 1)) + b;
        }

        public static float EaseOut(float t, float b, float c, float d)
        {
            return t == d ? b + c : c * (1 - (float)Math.Pow(2, -10 * t / d)) + b;
        }
    }
}
