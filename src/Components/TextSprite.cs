using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FingaNinja;

namespace Components
{
	/// <summary>
	/// Generic drawn text class that extends the DisplayObject class. It allows us 
	/// to utilize the features of the DisplayObject.
	/// </summary>
	public class TextSprite : Drawing.DisplayObject
	{
		SpriteFont _font;
		private string _text;

		Vector2 _scaledPos;
		Vector2 _scaledScale;

		public string Text {
			get {
				return _text;
			}

			set {
				// Setting Text remeasures Width and Height with the current Scale; a later Scale
				// change does not update them.
				_text											= value;
				UpdateDimensions();
			}
		}

		public Color Color {
			get;
			set;
		}

		public TextSprite(SpriteFont font, Color color)
		{
			_font										= font;
			Color										= color;

			// default vars
			X											= Y = 0;
			Alpha										= 1.0f;
			Rotation									= 0.0f;
			// Origin at 0,0 places the text with its top-left corner at X, Y.
			Origin										= new Vector2(0, 0);
			Scale										= new Vector2(1.0f, 1.0f);

			// initialize vars
			Visible										= false;
		}

		private void UpdateDimensions()
		{
			Vector2 stringDimensions					= _font.MeasureString(_text);
			Width										= (int) Math.Round(stringDimensions.X * Scale.X);
			Height										= (int) Math.Round(stringDimensions.Y * Scale.Y);
		}

		private void SetScalingVars()
		{
			_scaledPos.X								= X * Game1.DeviceScale.X;
			_scaledPos.Y								= Y * Game1.DeviceScale.Y;

			_scaledScale.X								= Scale.X * Game1.DeviceScale.X;
			// Uses the X device scale on both axes so glyphs keep their proportions.
			_scaledScale.Y								= Scale.Y * Game1.DeviceScale.X;		// note we're only using the X value, so it scales proportionally
		}

		public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
		{
			// Text is checked for null because it is never set in the constructor.
			if (!Visible || Text == null)
				return;

			SetScalingVars();

			spriteBatch.DrawString(_font, Text, _scaledPos, 
								   Color * Alpha, Rotation, Origin, _scaledScale, SpriteEffects.None, 0);
		}

		/// <summary>
		/// Gets the text's dimensions with the current font and text.
		/// </summary>
		/// <returns>
		/// Vector2 containing the width and height of the text.
		/// </returns>
		public Vector2 GetTextSize()
		{
			return GetTextSize(_text);
		}

		/// <summary>
		/// Gets the text's dimensions with the current font of the string passed in.
		/// </summary>
		/// <param name="text">
		/// The string we want the dimensions of.
		/// </param>
		/// <returns>
		/// Vector2 containing the width and height of the string.
		/// </returns>
		public Vector2 GetTextSize(string text)
		{
			// A null string measures as zero size instead of being passed to the font.
			if (text != null) {
				return _font.MeasureString(text);
			}
			else {
				return new Vector2(0, 0);
			}
		}

		/// <summary>
		/// Gets a Vector2 of the current X, Y position.
		/// </summary>
		/// <returns>
		/// The position.
		/// </returns>
		public Vector2 GetPosition()
		{
			return new Vector2(X, Y);
		}
	}
}
