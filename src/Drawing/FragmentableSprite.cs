using System;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Drawing;
using FingaNinja;
using XNATweener;

namespace Drawing
{
	/// <summary>
	/// 	FragmentableSprite is a class made to house multiple Sprite objects,
	/// 	which can be used to break a Sprite apart into multiple pieces, each
	/// 	moving and rotating off in a different direction - kind of like a 
	/// 	fireworks explosion.
	/// </summary>
	public class FragmentableSprite
	{
		private const int STATE_INACTIVE			= 0;
		private const int STATE_ACTIVE				= 1;

		private int _state;
		private Sprite[] _fragments;

		/// <summary>
		/// Each fragment shows one frame of the sheet, fragment i on frame i, so numFragments
		/// should not exceed the frame count; GotoFrame wraps an index past the end back once by
		/// the frame count.
		/// </summary>
		public FragmentableSprite(Texture2D spriteSheet, int width, int height, int numFragments) 
		{
			_fragments = new Sprite[numFragments];

			// Fragments start hidden and the object inactive, so Update and Draw do nothing until
			// Activate.
			for (int i = 0; i < _fragments.Length; ++i) {
				_fragments[i] = new Sprite(spriteSheet, width, height);
				_fragments[i].GotoFrame(i);
				_fragments[i].Visible = false;
			}

			_state = STATE_INACTIVE;
		}

		/// <summary>
		/// 	Sends each of the fragments out to a random edge of the 
		/// 	device screen, resulting in a firework-type explosion.
		/// 
		/// 	Spawns at the given x-y coordinate point and rotation.
		/// 	All fragments are evenly turned in a different 
		/// 	direction, and will travel between the min and max
		/// 	movement seconds passed in.
		/// </summary>
		/// <param name="x">
		/// 	X-coord of center of spawning object.
		/// </param>
		/// <param name="y">
		/// 	Y-coord of center of spawning object.
		/// </param>
		/// <param name="rotation">
		/// 	Starting rotation of spawning object.
		/// </param>
		/// <param name="moveSecsMin">
		/// 	Minimum movement seconds.
		/// </param>
		/// <param name="moveSecsMax">
		/// 	Maximum movement seconds.
		/// </param>
		public void Activate(float x, float y, float rotation, float moveSecsMin, float moveSecsMax)
		{
			// Even angular spacing between fragments: with 8 fragments each is turned 45 degrees
			// from the last.
			float turnBy			= 360.0f / _fragments.Length;

			// mess with the turnBy so it's not so perfectly even
			float turnByAccumulate	= 0;

			foreach (Sprite fragment in _fragments) {
				fragment.X			= x;
				fragment.Y			= y;
				fragment.Rotation	= rotation;
				fragment.Visible		= true;

				// A random 3 to 7 degree jitter of either sign piles up in the accumulator, so
				// later fragments drift further from the even spacing.
				turnByAccumulate		+= Utils.GetRandomRangeFloat(3.0f, 7.0f) * (Utils.GetRandomBoolean() ? 1 : -1);
				// The target lies on a circle of radius DEVICE_HEIGHT around the spawn point,
				// which puts it at or past a screen edge.
				Vector2 endPos			= Utils.GetPointOnCircleEdge_Degrees(x, y, turnByAccumulate, Game1.DEVICE_HEIGHT);

				float seconds			= Utils.GetRandomRangeFloat(moveSecsMin, moveSecsMax);

				// Each fragment gets its own random duration, shared by its move and spin tweens
				// so both finish together.
				fragment.TweenPosition				= new XNATweener.Vector2Tweener(fragment.GetPosition(), endPos, seconds, 
											  XNATweener.Linear.EaseNone);
				// When the move ends the fragment hides itself; Update counts hidden fragments to
				// decide when the whole burst is over.
				fragment.TweenPosition.Ended		+= new XNATweener.EndHandler(() => {
															// remove tween
															fragment.TweenPosition	= null;

															// not visible
															fragment.Visible	= false;
														});
				turnByAccumulate				+= turnBy;

				// Adds 180 to 720 degrees of spin, converted to radians, on top of the starting
				// rotation.
				fragment.TweenRotation			= new XNATweener.Tweener(fragment.Rotation, fragment.Rotation + Utils.DegreesToRadians(Utils.GetRandomRangeFloat(180.0f, 720.0f)), 
											  seconds, 
											  Quadratic.EaseIn);
			}

			_state = STATE_ACTIVE;
		}

		/// <summary>
		/// Update and Draw are no-ops while inactive, so an idle instance costs nothing per frame.
		/// </summary>
		public void Update(GameTime gameTime)
		{
			if (_state == STATE_INACTIVE)
				return;

			foreach (Sprite fragment in _fragments) {
				fragment.Update(gameTime);
			}

			// are any fragments still visible? if not, we're inactove
			if (_fragments.Where(f => f.Visible).Count() == 0) {
				_state = STATE_INACTIVE;
			}
		}

		public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
		{
			if (_state == STATE_INACTIVE)
				return;
			
			foreach (Sprite fragment in _fragments) {
				fragment.Draw(gameTime, spriteBatch);
			}
		}

		public bool IsActive()
		{
			return _state == STATE_ACTIVE;
		}
	}
}
