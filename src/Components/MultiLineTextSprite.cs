/*
 * Shows several text lines as separate TextSprites stacked top to bottom. Setting X, Y, Alpha or
 * Visible pushes the value to every line. Each line's origin is its bottom centre, so X centres
 * every line and line i sits at Y plus i times the line height.
 */
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Drawing;
using FingaNinja;
using XNATweener;

namespace Components
{
	/// <summary>
	/// 	MultiLineTextSprite holds one TextSprite per line, so text can
	/// 	span multiple lines.
	/// </summary>
	public class MultiLineTextSprite
	{
		float _x, _y;
		float _alpha;
		bool _visible;

		TextSprite[] _lines;

		/// <summary>
		/// Taken from the last line measured in the constructor, and every line is spaced by it.
		/// </summary>
		float _lineHeight;

		public float X {
			get {
				return _x;
			}

			set {
				_x = value;

				for (int i = 0; i < _lines.Length; ++i) {
					_lines[i].X = _x;
				}
			}
		}

		public float Y {
			get {
				return _y;
			}

			set {
				_y = value;

				for (int i = 0; i < _lines.Length; ++i) {
					// With a line height of 20 and Y of 100, lines land at 100, 120 and 140.
					_lines[i].Y = _y + (i * _lineHeight);
				}
			}
		}

		public float Alpha {
			get {
				return _alpha;
			}

			set {
				_alpha		= value;

				foreach (TextSprite line in _lines) {
					line.Alpha = _alpha;
				}
			}
		}

		public bool Visible {
			get {
				return _visible;
			}

			set {
				_visible	= value;

				foreach (TextSprite line in _lines) {
					line.Visible = _visible;
				}
			}
		}

		public float Height {
			get {
				return _lineHeight * _lines.Length;
			}
		}

		public MultiLineTextSprite(SpriteFont font, Color color, string[] lines)
		{
			_lines = new TextSprite[lines.Length];

			for (int i = 0; i < _lines.Length; ++i) {
				TextSprite line					= new TextSprite(font, color);
				line.Text						= lines[i];

				Vector2 size					= line.GetTextSize();
				_lineHeight						= size.Y;

				// The origin is the horizontal centre and the bottom edge of the text.
				line.Origin						= new Vector2(size.X / 2.0f, _lineHeight);

				// Lines start hidden, so Visible must be set to true before Draw shows anything.
				line.Visible					= false;

				_lines[i]						= line;
			}
		}

		public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
		{
			foreach (TextSprite line in _lines) {
				line.Draw(gameTime, spriteBatch);
			}
		}
	}
}
