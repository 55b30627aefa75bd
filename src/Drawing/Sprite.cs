/*
 * Draws one frame of a sprite sheet with frame animation, tweened movement and a collision box.
 * The constructor slices the sheet into frame rectangles, and CurrentFrame picks which one
 * DrawBlended draws. Animate waits on an optional delay tween, then StartAnimation tweens a float
 * across frame numbers. On each Update that float is rounded and passed to GotoFrame before the
 * tweens advance. The collision box is stored relative to the sprite's top-left corner, which is
 * position minus Origin. Draw calls multiply position and scale by Game1.DeviceScale.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FingaNinja;
using XNATweener;

namespace Drawing
{
	/// <summary>
	/// Generic sprite class that extends the DisplayObject class. This one allows frame animation
	/// and a collisionRect.
	/// </summary>
	public class Sprite : DisplayObject
	{
		public const int ANIMATION_TYPE_ONCE					= 0;
		public const int ANIMATION_TYPE_LOOP					= 1;
		public const int ANIMATION_TYPE_BOUNCE					= 2;
		public const int ANIMATION_TYPE_TWO_FRAME_FLIP_BACK		= 3;		// uses numFrames param as last frame

		/// <summary>
		/// The sheet is shared, not owned; frames are cut from it by rectangle.
		/// </summary>
		public Texture2D	SpriteSheet;

		int SpriteRow {
			get;
			set;
		}

		public int CurrentFrame {
			get;
			set;
		}

		/// <summary>
		/// Relative to the drawn top-left corner, not the world.
		/// </summary>
		Rectangle _localCollisionRect;
		IList<Rectangle> _frameRects;	

		/// <summary>
		/// Shared by Animate's start delay and the flip-back hold, so starting either replaces any
		/// pending one.
		/// </summary>
		Tweener _tweenDelay												= null;
		Tweener _tweenAnimate											= null;
		Vector2Tweener _tweenMove										= null;

		Vector2 _scaledPos;
		Vector2 _scaledScale;

		/// <summary>
		/// With X 100, Origin.X 32 and local X 0, the box starts at world X 68.
		/// </summary>
		public float CollisionRectX1
		{
			get {
				return X - Origin.X + _localCollisionRect.X;
			}
		}

		public float CollisionRectY1
		{
			get {
				return Y - Origin.Y + _localCollisionRect.Y;
			}
		}

		public float CollisionRectX2
		{
			get {
				return CollisionRectX1 + _localCollisionRect.Width;
			}
		}

		public float CollisionRectY2
		{
			get {
				return CollisionRectY1 + _localCollisionRect.Height;
			}
		}

		public float CollisionRectWidth
		{
			get {
				return _localCollisionRect.Width;
			}
		}

		public float CollisionRectHeight
		{
			get {
				return _localCollisionRect.Height;
			}
		}

		public Sprite(Texture2D spriteSheet, int width, int height) : this(spriteSheet, width, height, -1)
		{
			
		}

		public Sprite(Texture2D spriteSheet, int width, int height, int spriteRow)
		{
			SpriteSheet									= spriteSheet;
			Width										= width;
			Height										= height;

			int orgX									= 0;
			// A sheet 256×128 cut into 64×64 frames gives 8 rectangles when spriteRow is -1. With
			// spriteRow 1 it gives only the 4 frames at y 64.
			int orgY									= spriteRow >= 0 ? spriteRow * Height : 0;
			int totalHeight								= spriteRow >= 0 ? orgY + Height : spriteSheet.Height;

			_frameRects									= new List<Rectangle>();
			while (orgY < totalHeight) {

				while (orgX < spriteSheet.Width) {

					_frameRects.Add(new Rectangle(orgX, orgY, Width, Height));

					orgX								+= Width;
				}
				orgX										= 0;

				orgY										+= Height;
			}

			SetCollisionRect(new Rectangle(0, 0, Width, Height));

			// default vars
			Alpha										= 1.0f;
			Rotation									= 0.0f;
			Scale										= new Vector2(1.0f, 1.0f);
			// A centred origin makes X and Y the sprite's centre for drawing and collision maths.
			Origin										= new Vector2(Width / 2.0f, Height / 2.0f);

			// initialize vars
			SpriteRow									= -1;
			GotoFrame(0);
			Visible										= true;
		}

		/// <summary>
		/// Without a row, a frame past the end wraps by one subtraction of the frame count: with 10
		/// frames, 12 becomes 2. A negative result is clamped to 0.
		/// </summary>
		public void GotoFrame(int frame)
		{
			if (CurrentFrame == frame)
				return;

			if (SpriteRow >= 0) {
				// spritesheet animation lives on a single row
				int numFramesOnRow						= SpriteSheet.Width / Width;

				// Turns a frame index within the row into an index into the whole list.
				frame									+= numFramesOnRow * SpriteRow;
			}
			else if (frame >= _frameRects.Count) {
				frame									-= _frameRects.Count;
			}
				
			if (frame < 0)
				frame									= 0;

			CurrentFrame								= frame;
		}

		public void Animate(int startFrame, int numFrames, float durationSecs)
		{
			Animate(startFrame, numFrames, durationSecs, 0);
		}

		public void Animate(int startFrame, int numFrames, float durationSecs, float delaySecs)
		{
			Animate(startFrame, numFrames, durationSecs, delaySecs, Sprite.ANIMATION_TYPE_ONCE);
		}

		/// <summary>
		/// A positive delay defers StartAnimation until the delay tween ends; otherwise the
		/// animation starts at once.
		/// </summary>
		public void Animate(int startFrame, int numFrames, float durationSecs, float delaySecs, int animationType)
		{
			if (delaySecs > 0) {
				_tweenDelay								= new XNATweener.Tweener(0.0f, 1.0f, delaySecs, 
														  XNATweener.Linear.EaseNone);

				_tweenDelay.Ended						+= new EndHandler(() => {
															_tweenDelay					= null;
															StartAnimation(startFrame, numFrames, durationSecs, animationType);
														});
			}
			else {
				StartAnimation(startFrame, numFrames, durationSecs, animationType);
			}
		}

		private void StartAnimation(int startFrame, int numFrames, float durationSecs, int animationType)
		{
			// weird outliers
			Visible														= true;

			// Here numFrames is the frame to show, and durationSecs is how long it is held before
			// going back to startFrame.
			if (animationType == ANIMATION_TYPE_TWO_FRAME_FLIP_BACK) {
				// go to the last frame, then after a brief delay (durationSecs), go back to the start (startFrame)
				GotoFrame(numFrames);

				_tweenDelay												= new XNATweener.Tweener(0.0f, 1.0f, durationSecs, 
																		  XNATweener.Linear.EaseNone);

				_tweenDelay.Ended										+= new EndHandler(() => {
																			_tweenDelay					= null;
																			GotoFrame(startFrame);
																		});
			}
			else {
				// Frames from startFrame to startFrame+numFrames inclusive are shown. With start
				// 2, numFrames 4 and 1 second, frames 2 through 6 appear, and rounding gives the
				// two end frames about half the time of the others.
				_tweenAnimate											= new XNATweener.Tweener(startFrame, startFrame + numFrames, durationSecs, 
																		  XNATweener.Linear.EaseNone);

				_tweenAnimate.Ended										+= new EndHandler(() => {
																			// Loop replays from the start and bounce plays
																			// backwards; any other type clears the tween so
																			// IsAnimating turns false.
																			if (animationType == ANIMATION_TYPE_LOOP) {
																				_tweenAnimate.Restart();
																			}
																			else if (animationType == ANIMATION_TYPE_BOUNCE) {
																				_tweenAnimate.Reverse();
																			}
																			else {
																				_tweenAnimate		= null;
																			}
																		});
			}
		}

		/// <summary>
		/// The sprite keeps whatever frame it was on.
		/// </summary>
		public void StopAnimation()
		{
			if (_tweenAnimate != null) {
				_tweenAnimate.Pause();
				_tweenAnimate											= null;
			}
		}

		public bool IsAnimating()
		{
			return _tweenAnimate != null;
		}

		public void Update(GameTime gameTime)
		{
			base.Update(gameTime);
			UpdateTweens(gameTime);
		}

		private void SetScalingVars()
		{
			_scaledPos.X											= X * Game1.DeviceScale.X;
			_scaledPos.Y											= Y * Game1.DeviceScale.Y;

			_scaledScale.X											= Scale.X * Game1.DeviceScale.X;
			_scaledScale.Y											= Scale.Y * Game1.DeviceScale.X;		// note we're only using the X value, so it scales proportionally
		}

		public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
		{
			DrawBlended(gameTime, spriteBatch, Color.White);
		}

		public void DrawBlended(GameTime gameTime, SpriteBatch spriteBatch, Color color)
		{
			if (!Visible)
				return;

			SetScalingVars();

			// CurrentFrame must index an existing frame rectangle.
			spriteBatch.Draw(SpriteSheet, _scaledPos, _frameRects[CurrentFrame], 
							 color * Alpha, Rotation, Origin, _scaledScale, SpriteEffects.None, 0);
		}
		
		/// <summary>
		/// Scales vertically by the device's Y factor rather than X, so the image stretches with
		/// the screen height instead of keeping its proportions.
		/// </summary>
		public void DrawStretchVert(GameTime gameTime, SpriteBatch spriteBatch)
		{
			if (!Visible)
				return;

			SetScalingVars();

			// hmmm i guess we can't just use the X scale on the Y axis for something we want to change every frame
			// so let's redefine this
			_scaledScale.Y											= Scale.Y * Game1.DeviceScale.Y;

			spriteBatch.Draw(SpriteSheet, _scaledPos, _frameRects[CurrentFrame], 
							 Color.White * Alpha, Rotation, Origin, _scaledScale, SpriteEffects.None, 0);
		}

		protected void DrawCollisionRect(SpriteBatch spriteBatch, Color color)
		{
			Utils.DrawRectangle(spriteBatch, Utils.GetRectangleInt(CollisionRectX1, CollisionRectY1, CollisionRectWidth, CollisionRectHeight), color);
		}

		/// <summary>
		/// This repeats without end: each down-scale finishes by starting a new pulse. It stops
		/// only when TweenScale is replaced or cleared.
		/// </summary>
		public void Pulse(float scaleUpMult, float scaleUpDuration, float scaleDownDuration)
		{
			// Scales up by scaleUpMult, then back down to the starting scale.
			Vector2 startScale										= Scale;
			TweenScale												= new XNATweener.Vector2Tweener(Scale, new Vector2(Scale.X * scaleUpMult, Scale.Y * scaleUpMult), scaleUpDuration, 
																	  XNATweener.Linear.EaseNone);
			
			TweenScale.Ended										+= new EndHandler(() => {
																		TweenScale						= new XNATweener.Vector2Tweener(Scale, startScale, scaleDownDuration, 
																	  										XNATweener.Linear.EaseNone);

																		TweenScale.Ended				+= new EndHandler(() => {
																											TweenScale	= null;
																											// Snapping back to the exact start scale keeps the
																											// repeated pulses from drifting in size.
																											Scale		= startScale;
																											Pulse(scaleUpMult, scaleUpDuration, scaleDownDuration);
																										});
																	});
		}

		private void UpdateTweens(GameTime gameTime)
		{
			if (_tweenAnimate != null) {
				// The frame is read before the tween advances, so the frame shown trails the tween
				// by one update.
				GotoFrame((int) System.Math.Round(_tweenAnimate.Position));

				if (_tweenAnimate != null)
					_tweenAnimate.Update(gameTime);
			}

			if (_tweenDelay != null)
				_tweenDelay.Update(gameTime);

			if (_tweenMove != null) {
				// Position is copied before the tween advances, so the sprite trails the tween by
				// one update.
				X													= _tweenMove.Position.X;
				Y													= _tweenMove.Position.Y;

				_tweenMove.Update(gameTime);
			}
		}

		/// <summary>
		/// These hide the base methods with new, so a call through a DisplayObject reference runs
		/// only the base version.
		/// </summary>
		public new void PauseAllTweens()
		{
			base.PauseAllTweens();

			if (_tweenDelay != null)
				_tweenDelay.Pause();

			if (_tweenAnimate != null)
				_tweenAnimate.Pause();

			if (_tweenMove != null)
				_tweenMove.Pause();
		}

		public new void ResumeAllTweens()
		{
			base.ResumeAllTweens();

			if (_tweenDelay != null)
				_tweenDelay.Play();

			if (_tweenAnimate != null)
				_tweenAnimate.Play();

			if (_tweenMove != null)
				_tweenMove.Play();
		}

		public new void KillAllTweens()
		{
			base.KillAllTweens();

			// Pausing first stops the tweens from firing Ended before they are dropped.
			PauseAllTweens();

			_tweenDelay												= null;
			_tweenAnimate											= null;
			_tweenMove												= null;
		}

		public Rectangle GetCollisionRect()
		{
			return Utils.GetRectangleInt(CollisionRectX1, CollisionRectY1, CollisionRectWidth, CollisionRectHeight);
		}

		public void SetCollisionRect(Rectangle collisionRect)
		{
			_localCollisionRect										= collisionRect;
		}

		public void ResizeCollisionRect(float ratio)
		{
			// With a 64×64 box and ratio 0.5, the new box is 32×32 centred on CenterX and CenterY.
			_localCollisionRect										= Utils.GetRectangleInt(CenterX - (CollisionRectWidth * ratio / 2.0f), CenterY - (CollisionRectHeight * ratio / 2.0f),
																	  CollisionRectWidth * ratio, CollisionRectHeight * ratio);
		}

		public Vector2 GetPosition()
		{
			return new Vector2(X, Y);
		}
	}
}
