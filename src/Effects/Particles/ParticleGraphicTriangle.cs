using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FingaNinja;
using Drawing;

namespace Effects.Particles
{
    /// <summary>
    /// A triangle is defined by three points. XNA draws a primitive shape by accumulating three points, so in this case it draws one triangle
    /// </summary>
    public class ParticleGraphicTriangle : IParticleGraphic
    {
        private Vector2 _vertex1;
        private Vector2 _vertex2;
        private Vector2 _vertex3;
		private Vector2 vec = new Vector2(0f,0f);
	    private Vector2 _origin = new Vector2(0f, 0f);

        /// <summary>
        /// Returns a new instance of ParticleGraphicTriangle
        /// </summary>
        /// <param name="size">the mass of the particle -- this value also represents the overall size (both width and height) of the
	    /// final triangle</param>
        public ParticleGraphicTriangle(float size)
        {
            // get all four edges bounding the square the triangle is picked from
            float halfSize = size / 2f;

            var edges = new List<ParticleGraphicEdge>();
            edges.Add(new ParticleGraphicEdge(-halfSize, -halfSize, halfSize, -halfSize));
            edges.Add(new ParticleGraphicEdge(halfSize, -halfSize, halfSize, halfSize));
            edges.Add(new ParticleGraphicEdge(halfSize, halfSize, -halfSize, halfSize));
            edges.Add(new ParticleGraphicEdge(-halfSize, halfSize, -halfSize, -halfSize));

            // remove a random edge, the three remaining edges will each provide one vertex point for the new triangle
            edges.RemoveAt(Utils.GetRandomRangeInt(0, (edges.Count-1)));

            // setup the three vertices that will create the edges of the triangle
            this._vertex1 = edges[0].GetRandomPointOnEdge();
            this._vertex2 = edges[1].GetRandomPointOnEdge();
            this._vertex3 = edges[2].GetRandomPointOnEdge();

			// determine center of this triangle, to do that determine x and y points and divide by two from each set of coordinates
	        var minXVal = this._vertex1.X < this._vertex2.X ? this._vertex1.X : this._vertex2.X;
			var maxXVal = this._vertex1.X > this._vertex2.X ? this._vertex1.X : this._vertex2.X;
		    var minYVal = this._vertex1.Y < this._vertex2.Y ? this._vertex1.Y : this._vertex2.Y;
		    var maxYVal = this._vertex1.Y > this._vertex2.Y ? this._vertex1.Y : this._vertex2.Y;
		    minXVal = this._vertex3.X < minXVal ? this._vertex3.X : minXVal;
			maxXVal = this._vertex3.X > maxXVal ? this._vertex3.X : maxXVal;
		    minYVal = this._vertex3.Y < minYVal ? this._vertex3.Y : minYVal;
		    maxYVal = this._vertex3.Y > maxYVal ? this._vertex3.Y : maxYVal;
		    this._origin.X = minXVal + (maxXVal - minXVal) / 2f;
		    this._origin.Y = minYVal + (maxYVal - minYVal) / 2f;
        }

        public void Draw(PrimitiveBatch batch, float x, float y, Color color)
        {
			// Three vertices make exactly one triangle in the triangle list; the device scale is
			// applied after adding the draw position.
			this.vec.X = (this._vertex1.X + x) * Game1.DeviceScale.X;
			this.vec.Y = (this._vertex1.Y + y) * Game1.DeviceScale.Y;
			batch.AddVertex(this.vec, color);
			this.vec.X = (this._vertex2.X + x) * Game1.DeviceScale.X;
			this.vec.Y = (this._vertex2.Y + y) * Game1.DeviceScale.Y;
			batch.AddVertex(this.vec, color);
			this.vec.X = (this._vertex3.X + x) * Game1.DeviceScale.X;
			this.vec.Y = (this._vertex3.Y + y) * Game1.DeviceScale.Y;
			batch.AddVertex(this.vec, color);
		}

        /// <summary>
        /// Sprite-batch drawing is not used for this shape.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch, float x, float y)
        {

        }

        /// <summary>
        /// Applies the provided rotation to the current rotation of the triangle graphic
        /// </summary>
        /// <param name="angle">The angle in radians to rotate the graphic by</param>
        public void Rotate(float angle)
        {
            // Rotation accumulates in the stored vertices, while the origin stays fixed at the
            // bounding-box center found in the constructor.
            this._vertex1 = this.RotateVertex(this._vertex1, angle);
            this._vertex2 = this.RotateVertex(this._vertex2, angle);
            this._vertex3 = this.RotateVertex(this._vertex3, angle);
        }
		
        /// <summary>
	    /// Rotates a <paramref name="vertex"/> in the direction of angle specified. It uses the
	    /// protected _origin vector2 as the origin to base the rotation on
	    /// </summary>
        /// <param name="vertex">The point this vertex of this triangle should be rotated by</param>
        /// <param name="angle">The angle measured in radians this vertex should be rotated by</param>
        private Vector2 RotateVertex(Vector2 vertex, float angle)
        {
            var x = (float)((vertex.X - this._origin.X) * Math.Cos(angle) - (vertex.Y - this._origin.Y) * Math.Sin(angle) + this._origin.X);
            var y = (float)((vertex.Y - this._origin.Y) * Math.Cos(angle) + (vertex.X - this._origin.X) * Math.Sin(angle) + this._origin.Y);

            return new Vector2(x, y);
        }
    }
}
