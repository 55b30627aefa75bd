/*
 * Draws filled rectangles, rectangle outlines and lines with SpriteBatch by stretching one 1×1
 * white texture tinted by the given colour. That texture is static state shared by every call.
 * CreatePixel builds it the first time it is needed, and ClearPixel drops it so the next draw
 * rebuilds it from the current batch's GraphicsDevice.
 */
using System;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace Drawing
{
	// it's a simple class that helps draw 2D polygons

	public static class Primitives2D
	{
		/// <summary>
		/// Null until the first draw and again after ClearPixel.
		/// </summary>
		private static Texture2D _pixel;

		public static void FillRectangle(SpriteBatch spriteBatch, Rectangle rect, Color color)
		{
			CreatePixel(spriteBatch);
			spriteBatch.Draw(_pixel, rect, color);
		}

		public static void FillRectangle(SpriteBatch spriteBatch, Rectangle rect, Color color, float angle)
		{
			CreatePixel(spriteBatch);
			// The rectangle rotates about its top-left corner, because the origin is zero.
			spriteBatch.Draw(_pixel, rect, null, color, angle, Vector2.Zero, SpriteEffects.None, 0);  
		}

		public static void DrawRectangle(SpriteBatch spriteBatch, Rectangle rect, Color color)
		{
			DrawRectangle(spriteBatch, rect, color, 1.0f);
		}

		public static void DrawRectangle(SpriteBatch spriteBatch, Rectangle rect, Color color, float thickness)
		{
			DrawLine(spriteBatch, new Vector2(rect.X, rect.Y), new Vector2(rect.Right, rect.Y), color, thickness);
			// The vertical edges are shifted one pixel right and lengthened by the thickness, so
			// they reach down past the bottom edge.
			DrawLine(spriteBatch, new Vector2(rect.X + 1, rect.Y), new Vector2(rect.X + 1, rect.Bottom + thickness), color, thickness);
			DrawLine(spriteBatch, new Vector2(rect.X, rect.Bottom), new Vector2(rect.Right, rect.Bottom), color, thickness);
			DrawLine(spriteBatch, new Vector2(rect.Right + 1, rect.Y), new Vector2(rect.Right + 1, rect.Bottom + thickness), color, thickness);
		}

		public static void DrawLine(SpriteBatch spriteBatch, Vector2 point1, Vector2 point2, Color color, float thickness)
		{
			float distance	= Vector2.Distance(point1, point2);
			// From (0,0) to (10,10), distance is about 14.14 and Atan2 gives π/4, so the pixel is
			// stretched 14.14 long and turned 45 degrees.
			float angle		= (float) Math.Atan2(point2.Y - point1.Y, point2.X - point1.X);
			DrawLine(spriteBatch, point1, distance, angle, color, thickness);
		}

		public static void DrawLine(SpriteBatch spriteBatch, Vector2 point, float length, float angle, Color color)
		{
			DrawLine(spriteBatch, point, length, angle, color, 1.0f);
		}

		public static void DrawLine(SpriteBatch spriteBatch, Vector2 point, float length, float angle, Color color, float thickness)
		{
			CreatePixel(spriteBatch);

			// Scaling the 1×1 texture by (length, thickness) makes a bar that starts at point and
			// is rotated about its top-left corner.
			spriteBatch.Draw(_pixel, point, null, color, angle, Vector2.Zero, new Vector2(length, thickness), SpriteEffects.None, 0);  
		}

		public static void ClearPixel()
		{
			// something going on with the graphics device, i think the _pixel gets disposed and then goes NULL

			_pixel	= null;
		}

		private static void CreatePixel(SpriteBatch spriteBatch)
		{
			// Created only once per texture lifetime; each draw method calls this first.
			if (_pixel == null) {
				_pixel	= new Texture2D(spriteBatch.GraphicsDevice, 1, 1);
				_pixel.SetData(new[] { Color.White });
			}
		}
	}
}
