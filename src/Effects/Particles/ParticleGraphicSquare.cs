using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FingaNinja;
using Drawing;

namespace Effects.Particles
{
	/// <summary>
	/// A square is created with 6 points. XNA accumulates all triangle's represented by 3 points to draw its primitive shapes pane allotted
	/// </summary>
	public class ParticleGraphicSquare : IParticleGraphic
	{
		private Vector2 _triangle1Vertex1;
		private Vector2 _triangle1Vertex2;
		private Vector2 _triangle1Vertex3;
		private Vector2 _triangle2Vertex1;
		private Vector2 _triangle2Vertex2;
		private Vector2 _triangle2Vertex3;
		private Vector2 vec = new Vector2(0f,0f);
		private Vector2 _origin = new Vector2(0f, 0f);

		/// <summary>
		/// Returns a new instance of ParticleGraphicSquare
		/// </summary>
		/// <param name="size">the mass of the particle -- this value also represents the overall size (both width and height) of the
		/// final square</param>
		public ParticleGraphicSquare(float size)
		{
			// set up the two triangles that make up the square around its center
			float halfSize = size / 2f;
			this._triangle1Vertex1 = new Vector2(-halfSize, -halfSize);
			this._triangle1Vertex2 = new Vector2(halfSize, -halfSize);
			this._triangle1Vertex3 = new Vector2(-halfSize, halfSize);

			this._triangle2Vertex1 = new Vector2(halfSize, -halfSize);
			this._triangle2Vertex2 = new Vector2(halfSize, halfSize);
			this._triangle2Vertex3 = new Vector2(-halfSize, halfSize);
		}

		public void Draw(PrimitiveBatch batch, float x, float y, Color color)
		{
			// Vertices are offset by the draw position and then scaled by the device scale, so
			// both the position and the shape scale with the screen.
			this.vec.X = (this._triangle1Vertex1.X + x) * Game1.DeviceScale.X;
			this.vec.Y = (this._triangle1Vertex1.Y + y) * Game1.DeviceScale.Y;
			batch.AddVertex(this.vec, color);
			this.vec.X = (this._triangle1Vertex2.X + x) * Game1.DeviceScale.X;
			this.vec.Y = (this._triangle1Vertex2.Y + y) * Game1.DeviceScale.Y;
			batch.AddVertex(this.vec, color);
			this.vec.X = (this._triangle1Vertex3.X + x) * Game1.DeviceScale.X;
			this.vec.Y = (this._triangle1Vertex3.Y + y) * Game1.DeviceScale.Y;
			batch.AddVertex(this.vec, color);
			this.vec.X = (this._triangle2Vertex1.X + x) * Game1.DeviceScale.X;
			this.vec.Y = (this._triangle2Vertex1.Y + y) * Game1.DeviceScale.Y;
			batch.AddVertex(this.vec, color);
			this.vec.X = (this._triangle2Vertex2.X + x) * Game1.DeviceScale.X;
			this.vec.Y = (this._triangle2Vertex2.Y + y) * Game1.DeviceScale.Y;
			batch.AddVertex(this.vec, color);
			this.vec.X = (this._triangle2Vertex3.X + x) * Game1.DeviceScale.X;
			this.vec.Y = (this._triangle2Vertex3.Y + y) * Game1.DeviceScale.Y;
			batch.AddVertex(this.vec, color);
		}

		/// <summary>
		/// Sprite-batch drawing is not used for this shape; only the primitive-batch overload draws
		/// anything.
		/// </summary>
		public void Draw(GameTime gameTime, SpriteBatch spriteBatch, float x, float y)
		{

		}

		/// <summary>
		/// Applies the provided rotation to the current rotation of the square graphic
		/// </summary>
		/// <param name="angle">The angle in radians to rotate the graphic by</param>
		public void Rotate(float angle)
		{
			// Rotation is applied to the stored corners each call, so it accumulates frame by
			// frame into a steady spin.
			this._triangle1Vertex1 = this.RotateVertex(this._triangle1Vertex1, angle);
			this._triangle1Vertex2 = this.RotateVertex(this._triangle1Vertex2, angle);
			this._triangle1Vertex3 = this.RotateVertex(this._triangle1Vertex3, angle);
			this._triangle2Vertex1 = this.RotateVertex(this._triangle2Vertex1, angle);
			this._triangle2Vertex2 = this.RotateVertex(this._triangle2Vertex2, angle);
			this._triangle2Vertex3 = this.RotateVertex(this._triangle2Vertex3, angle);
		}
		
		/// <summary>
		/// Rotates a <paramref name="vertex"/> in the direction of angle specified. It uses the
		/// protected _origin vector2 as the origin to base the rotation on
		/// </summary>
		/// <param name="vertex">The point this vertex of this square should be rotated by</param>
		/// <param name="angle">The angle measured in radians this vertex should be rotated by</param>
		private Vector2 RotateVertex(Vector2 vertex, float angle)
		{
			// Standard 2D rotation about _origin, which stays at the center here, so the square
			// spins in place.
			var x = (float)((vertex.X - this._origin.X) * Math.Cos(angle) - (vertex.Y - this._origin.Y) * Math.Sin(angle) + this._origin.X);
			var y = (float)((vertex.Y - this._origin.Y) * Math.Cos(angle) + (vertex.X - this._origin.X) * Math.Sin(angle) + this._origin.Y);

			return new Vector2(x, y);
		}
	}
}
