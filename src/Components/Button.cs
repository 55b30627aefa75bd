/*
 * Makes a sprite act as a tappable button. RegisterClick tests a point against a cached hit
 * rectangle. On a hit it plays the click sound, shows frame 1 and starts a timer tween; when that
 * tween ends the button returns to frame 0 and its state becomes up, which IsClicked reports until
 * Reset. The hit rectangle is built on the first RegisterClick from the collision rectangle and
 * the scale factors from OverrideHitRect, so OverrideHitRect must be called before that first
 * click to take effect.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Drawing;
using FingaNinja;
using XNATweener;
using Managers;

namespace Components
{
	/// <summary>
	/// Generic button class that extends the Sprite class. This one allows a tap action 
	/// to be registered and animate an action. A sound can also be played.
	/// </summary>
	public class Button : Sprite
	{
		/// <summary>
		/// Lifecycle: inactive until a hit, down while the press tween runs, up once it ends.
		/// </summary>
		private const int STATE_INACTIVE								= 0;
		private const int STATE_DOWN									= 1;
		private const int STATE_UP										= 2;

		private int _state;

		// holds the hitrect so we only need to calculate it once per session
		private Rectangle? _scaledHitRect								= null;

		/// <summary>
		/// A factor of 1 keeps the hit rectangle equal to the collision rectangle.
		/// </summary>
		private float _hitRectWidthScale								= 1.0f;
		private float _hitRectHeightScale								= 1.0f;

		public Button(Texture2D spriteSheet, int width, int height) : base(spriteSheet, width, height)
		{
			
		}

		/// <summary>
		/// Only read when the hit rectangle is first built; a later call does not change an already
		/// cached rectangle.
		/// </summary>
		public void OverrideHitRect(float widthScale, float heightScale)
		{
			_hitRectWidthScale											= widthScale;
			_hitRectHeightScale											= heightScale;
		}

		private void InitScaledHitRect()
		{
			// The scaled box stays centred on the sprite: with Width 100, a scale of 0.8 gives
			// width 80 and X offset 10, while 1.2 gives width 120 and X offset -10.
			float newWidth												= Width * _hitRectWidthScale;
			float newX													= 0;
			if (_hitRectWidthScale < 1.0f) {
				newX													= (Width - newWidth) / 2.0f;
			}
			else if (_hitRectWidthScale > 1.0f) {
				newX													= -((newWidth - Width) / 2.0f);
			}

			float newHeight												= Height * _hitRectHeightScale;
			float newY													= 0;
			if (_hitRectHeightScale < 1.0f) {
				newY													= (Height - newHeight) / 2.0f;
			}
			else if (_hitRectHeightScale > 1.0f) {
				newY													= -((newHeight - Height) / 2.0f);
			}

			// Offsets are applied to the collision rectangle's top-left corner in world
			// coordinates.
			_scaledHitRect												= Utils.GetScaledRectangle(Utils.GetRectangleInt(CollisionRectX1 + newX, CollisionRectY1 + newY, newWidth, 
																		  newHeight), true);
		}

		public bool RegisterClick(Point pt)
		{
			return RegisterClick(pt, 0.5f);
		}

		public bool RegisterClick(Point pt, float clickDuration)
		{
			return RegisterClick(pt, clickDuration, false);
		}
		
		public bool RegisterClick(Point pt, float clickDuration, bool forcePlaySoundEffect)
		{
			// Refuses a hit while a press tween is still running, while the sprite is off frame 0,
			// or while it is hidden, so repeated taps during the press animation are ignored.
			if (TweenGeneric != null || CurrentFrame != 0 || !Visible)
				return false;

			if (!_scaledHitRect.HasValue)
				InitScaledHitRect();

			if (Utils.IsPointInRectangle(pt, _scaledHitRect.Value)) {

				if (forcePlaySoundEffect) {
					Game1.SoundManager.ForcePlaySoundEffect(SoundManager.SND_BUTTON_CLICK);
				}
				else {
					Game1.SoundManager.PlaySoundEffect(SoundManager.SND_BUTTON_CLICK);
				}

				_state													= STATE_DOWN;
				GotoFrame(1);

				TweenGeneric											= new XNATweener.Tweener(
																		  0f, 1f, clickDuration, XNATweener.Linear.EaseIn);
				// Runs after clickDuration seconds; clearing TweenGeneric is what lets the next
				// RegisterClick through.
				TweenGeneric.Ended										+= new EndHandler(() => {
																			TweenGeneric				= null;
																			_state						= STATE_UP;
																			GotoFrame(0);
																		});

				return true;
			}
			else {
				return false;
			}
		}

		public void Reset()
		{
			_state														= STATE_INACTIVE;
		}

		public bool IsActive()
		{
			return _state != STATE_INACTIVE;
		}

		public bool IsClicked()
		{
			return _state == STATE_UP;
		}
	}
}
