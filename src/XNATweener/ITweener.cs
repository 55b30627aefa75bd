using System;
using Microsoft.Xna.Framework;

namespace XNATweener
{
    public delegate void EndHandler();

    /// <summary>
    /// Handles timing tweens.
    /// </summary>
    public interface ITweener
    {
        /// <summary>
        /// Raised when the tween finishes.
        /// </summary>
        event EndHandler Ended;
        [Obsolete("Use Playing property instead")]
        bool Running { get; }
        /// <summary>
        /// Replaces the obsolete Running property.
        /// </summary>
        bool Playing { get; }
        /// <summary>
        /// Called when an update should be performed
        /// </summary>
        void Update(GameTime gameTime);
        /// <summary>
        /// Start the tween
        /// </summary>
        [Obsolete("Use Play method instead")]
        void Start();
        /// <summary>
        /// Pause the tween
        /// </summary>
        [Obsolete("Use Pause method instead")]
        void Stop();
        /// <summary>
        /// Plays the tween
        /// </summary>
        void Play();
        /// <summary>
        /// Pauses the tween
        /// </summary>
        void Pause();
        /// <summary>
        /// Reset the tween to begin again 
        /// </summary>
        void Reset();
        /// <summary>
        /// Restart the tween from the begining
        /// </summary>
        void Restart();
        /// <summary>
        /// Reverse the flow of the timer. For example it was counting from start to end then it will from end to start
        /// </summary>
        void Reverse();
    }
}
