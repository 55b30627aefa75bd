using System;
using Microsoft.Xna.Framework;

namespace XNATweener
{
	/// <summary>
	/// Tweens from a starting T value to an end T value.
	/// </summary>
    public interface ITweener<T> : ITweener
    {
        /// <summary>
        /// Get the current value of the positon
        /// </summary>
        T Position { get; }
        /// <summary>
        /// Called every time the positon of the object changes
        /// </summary>
        event PositionChangedHandler<T> PositionChanged;
        /// <summary>
        /// Reset the tweener to a new value with the same duration
        /// </summary>
        void Reset(T to);
        /// <summary>
        /// Reset the tweener to a new value and a new duration
        /// </summary>
        void Reset(T to, TimeSpan duration);
        /// <summary>
        /// Set the tweener to a new value, but instead of the specifying the duration directly specify the speed
        /// The duration will then be the distance / speed
        /// </summary>
        void Reset(T to, float speed);
        /// <summary>
        /// Reset the tweener to a starting and ending value and a new duration
        /// </summary>
        void Reset(T from, T to, TimeSpan duration);
        /// <summary>
        /// Reset the tweener to a starting and ending value and a speed
        /// </summary>
        void Reset(T from, T to, float speed);
    }
}
