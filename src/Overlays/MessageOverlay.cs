/*
 * Modal message box drawn over the game. Init measures the title, the text lines and an optional
 * button row, and lays them out from a fixed top position in base-device coordinates. It also
 * builds scaled rectangles for the dimmed backdrop, the border and the window. After Init has made
 * it visible, the owner calls Update, Draw and RegisterTouch, then CheckForButtonActions to run
 * the delegate of a clicked button.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FingaNinja;
using Drawing;
using Components;

namespace Overlays
{
	public class MessageOverlay
	{
		/// <summary>
		/// Black at 85% opacity, drawn over the whole screen behind the window.
		/// </summary>
		private Color BACKGROUND_COLOR = Color.Black * 0.85f;
		private Color BORDER_COLOR = new Color(204,   0,   0);
		private Color WINDOW_COLOR = new Color(119,   0,   0);
		private Color TITLE_COLOR =  new Color(204,   0,   0);
		private Color TEXT_COLOR =   new Color(204,   0,   0);
		
		private const int WINDOW_WIDTH = 490;
		/// <summary>
		/// The window top sits 30% of the way down the base device height, before yOffset is added.
		/// </summary>
		private float WINDOW_Y_TOP = (Game1.BASE_DEVICE_HEIGHT * .30f);
		private const int SPACER_HEIGHT = 20;
		
		private bool _visible;
		/// <summary>
		/// The setter pushes the flag to the title, every line and both buttons, so hiding the
		/// overlay hides all of its parts.
		/// </summary>
		public bool Visible {
			get { return _visible; }
			set {
				_visible = value;
				if (_btn1 != null) { _btn1.Visible = _visible; }
				if (_btn2 != null) { _btn2.Visible = _visible; }
				if (_txtTitle != null) { _txtTitle.Visible = _visible; }
				if (_textLines != null) {
					foreach (TextSprite txtLine in _textLines) {
						txtLine.Visible = _visible;
					}
				}
			}
		}
		
		public bool HasButtons { get; set; }
		
		private Rectangle _screenRect;
		private Rectangle _windowOuterRect;
		private Rectangle _windowInnerRect;
		private TextSprite _txtTitle;
		private IList<TextSprite> _textLines;
		private Button _btn1;
		private Button _btn2;
		
		private Delegate _btn1ClickDelegate;
		private Delegate _btn2ClickDelegate;
		private Delegate _closeClickDelegate;
		
		/// <summary>
		/// Sets up a box with no buttons. The close delegate is stored after the full Init, which
		/// does not touch that field. A box built this way needs a delegate, because any touch
		/// invokes it.
		/// </summary>
		public void Init(string title, string[] lines, System.Delegate closeClickDelegate = null) {
			Init(title, lines, null, null, 0, null, null);
			_closeClickDelegate = closeClickDelegate;
		}
		
		public void Init(string title, string[] lines, Button btn1, Button btn2, int yOffset, System.Delegate btn1ClickDelegate, System.Delegate btn2ClickDelegate) {
			_txtTitle = new TextSprite(Game1.GetFont(Game1.FONT_04B24_PT_34), TITLE_COLOR);
			_txtTitle.Text = title;
			_txtTitle.Origin = new Vector2(_txtTitle.GetTextSize().X / 2, 0);
			
			// Button presence is judged by btn1 alone, yet btn2 is then used unconditionally, so
			// both buttons must be given together.
			HasButtons = btn1 != null;
			_btn1 = btn1;
			_btn2 = btn2;
			
			_btn1ClickDelegate = btn1ClickDelegate;
			_btn2ClickDelegate = btn2ClickDelegate;
			
			float windowHeight = SPACER_HEIGHT;		// Space before title
			windowHeight += _txtTitle.GetTextSize().Y;
			windowHeight += SPACER_HEIGHT;		// Space after title (then lines.length of lines)
			
			_textLines = new List<TextSprite>();
			TextSprite txtLine;
			
			for (int i=0; i<lines.Length; i++) {
				txtLine = new TextSprite(Game1.GetFont(Game1.FONT_04B24_PT_32), TEXT_COLOR);
				txtLine.Text = lines[i];
				txtLine.Origin = new Vector2(txtLine.GetTextSize().X / 2, 0);
				windowHeight += GetTextHeight(txtLine);
				_textLines.Add(txtLine);
			}
			
			if (HasButtons) {
				windowHeight += SPACER_HEIGHT + _btn1.Height;
			}
			
			windowHeight += SPACER_HEIGHT;		// Space after buttons or last line to bottom edge
			
			// Layout mirrors the height sum: the title starts one spacer below the window top.
			// Only the buttons' Y is set; their X stays as the caller set it.
			float yPtr = WINDOW_Y_TOP + SPACER_HEIGHT + yOffset;
			
			_txtTitle.X = Game1.BASE_DEVICE_CENTER_X;
			_txtTitle.Y = yPtr;
			yPtr += _txtTitle.GetTextSize().Y + SPACER_HEIGHT;
			for (int i=0; i<_textLines.Count; i++) {
				_textLines[i].X = Game1.BASE_DEVICE_CENTER_X;
				_textLines[i].Y = yPtr;
				yPtr += GetTextHeight(_textLines[i]);
			}
			yPtr += SPACER_HEIGHT;
			
			if (HasButtons) {
				_btn1.Y = (int) Math.Round(yPtr);
				_btn2.Y = (int) Math.Round(yPtr);
			}
			
			_screenRect = Utils.GetRectangleInt(0, 0, Game1.DEVICE_WIDTH, Game1.DEVICE_HEIGHT);
			// Horizontally centred in base units, then every edge is multiplied by the device
			// scale to get screen pixels.
			_windowOuterRect = Utils.GetRectangleInt(
				(Game1.BASE_DEVICE_WIDTH - WINDOW_WIDTH) / 2 * Game1.DeviceScale.X,
				(WINDOW_Y_TOP + yOffset) * Game1.DeviceScale.Y,
				WINDOW_WIDTH * Game1.DeviceScale.X,
				windowHeight * Game1.DeviceScale.Y);
			// The inner rectangle is inset 5 px on each side, so the outer fill shows as a 5 px
			// border.
			_windowInnerRect = Utils.GetRectangleInt(
				_windowOuterRect.X + 5, 
				_windowOuterRect.Y + 5, 
				_windowOuterRect.Width - 10, 
				_windowOuterRect.Height - 10);
			
			Visible = true;
		}
		
		private float GetTextHeight(TextSprite textLine) {
			// An empty line is measured as a sample string, so blank lines still take up vertical
			// space.
			if (textLine.Text.Length == 0) {
				return textLine.GetTextSize("XXXXX").Y;
			} else {
				return textLine.GetTextSize().Y;
			}
		}
		
		public void Update(GameTime gameTime) {
			if (!Visible) { return; }
			if (HasButtons) {
				_btn1.Update(gameTime);
				_btn2.Update(gameTime);
			}
		}
		
		public void Draw(GameTime gameTime, SpriteBatch spriteBatch) {
			if (!Visible) { return; }
			Primitives2D.FillRectangle(spriteBatch, _screenRect, BACKGROUND_COLOR);
			Primitives2D.FillRectangle(spriteBatch, _windowOuterRect, BORDER_COLOR);
			Primitives2D.FillRectangle(spriteBatch, _windowInnerRect, WINDOW_COLOR);
			_txtTitle.Draw(gameTime, spriteBatch);
			foreach (TextSprite txtLine in _textLines) {
				txtLine.Draw(gameTime, spriteBatch);
			}
			if (HasButtons) {
				_btn1.Draw(gameTime, spriteBatch);
				_btn2.Draw(gameTime, spriteBatch);
			}
		}
		
		public void RegisterTouch(Point pt) {
			if (Visible) {
				if (HasButtons) {
					_btn1.RegisterClick(pt);
					_btn2.RegisterClick(pt);
				} else {
					// Any touch while visible closes a button-less box, regardless of where it
					// lands.
					_closeClickDelegate.DynamicInvoke();
				}
			}
		}
		
		public void CheckForButtonActions() {
			if (!Visible || !HasButtons) { return; }
			// btn1 is checked first, so if both buttons are clicked only btn1's delegate runs.
			// Reset comes before the call so the same click is not handled again.
			if (_btn1.IsClicked()) {
				_btn1.Reset();
				_btn1ClickDelegate.DynamicInvoke();
			} else if (_btn2.IsClicked()) {
				_btn2.Reset();
				_btn2ClickDelegate.DynamicInvoke();
			}
		}
	}
}
