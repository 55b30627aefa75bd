namespace XNATweener
{
    /// <summary>
    /// Called when the value of a positon changes
    /// </summary>
    /// <param name="newPosition">The new position</param>
    public delegate void PositionChangedHandler<T>(T newPosition);

    /// <summary>
    /// Used for performing smooth transitions for values.
    /// </summary>
    /// <param name="timeElapsed">The current time in any measure</param>
    /// <param name="start">Starting value</param>
    /// <param name="change">Change in value</param>
    /// <param name="duration">The duration in the same unit of measure as well as timeElapsed</param>
    public delegate float TweeningFunction(float timeElapsed, float start, float change, float duration);
}
