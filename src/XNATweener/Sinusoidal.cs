/*
 * Eases from b to b + c over d along a quarter sine or cosine wave.
 */
using System;

namespace XNATweener
{
    /// <summary>
    /// Sinusoidal (quarter sine wave) easing.
    /// </summary>
    public static class Sinusoidal
    {
        public static float EaseIn(float t, float b, float c, float d)
        {
            // 1 - cos rises from 0 at t = 0 to 1 at t = d; halfway it gives about 0.29 of c.
            return -c * (float)Math.Cos(t / d * (Math.PI / 2)) + c + b;
        }

        public static float EaseOut(float t, float b, float c, float d)
        {
            return c * (float)Math.Sin(t / d * (Math.PI / 2)) + b;
        }
    }
}
