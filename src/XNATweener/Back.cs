namespace XNATweener
{
    /// <summary>
    /// Back easing: overshoots past the start or end by s = 1.70158.
    /// </summary>
    public static class Back
    {
        private const float S = 1.70158f;

        public static float EaseIn(float t, float b, float c, float d)
        {
            t /= d;
            return c * t * t * ((S + 1) * t - S) + b;
        }

        public static float EaseOut(float t, float b, float c, float d)
        {
            t = t / d - 1;
            return c * (t * t * ((S + 1) * t + S) + 1) + b;
        }
    }
}
