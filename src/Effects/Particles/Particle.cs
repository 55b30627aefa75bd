using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FingaNinja;
using Drawing;

namespace Effects.Particles
{
    /// <summary>
    /// Pooled particle state; the emitter reads and writes the fields directly and Active marks
    /// whether the slot is in use.
    /// </summary>
    public class Particle
    {
	    public bool Active { get; set; }

	    public IParticleGraphic Graphic { get; set; }

        // x and y coordinate of particle
        public float _x;
        public float _y;

        // alpha setting, between 0 and 1
        public float _alpha;

        // poorly named, but velocity is the base speed this particle will travel at without gravity or headwinds getting in the way, updated by the Emitter 
	    // right when this particle is put on the starting block
        public float _velocity;

        // angle (in radians) this particle travels at, updated by the Emitter right when this particle is put on the starting block
        public float _angle;

		// particle mass, updated by the Emitter right when this particle is put on the starting block
		public float _mass;

        // rotational velocity -- the particle will gradually apply this to itself from its angle and ends up either spinning clockwise or
	    // counter clockwise while traveling, updated by the Emitter right when this particle is put on the starting block -- use this primarily
	    // only with images -- the drawing primitives don't really make much use of it
        public float _rotationalVelocity;

        // the color of the particle, updated by the Emitter right when this particle is put on the starting block
        public Color _color;

        // x and y component of velocity, set from _velocity and _angle when the particle is emitted
        public float _dx;
        public float _dy;

        // x and y coordinate of particle when it was emit -- useful when particles are connected to the overall emitter which can by
	    // dynamically updated but particle location won't change until its destroyed because it just fades away traveling at its fixed
	    // angle (plus gravity that will gold it down)
        public float _xEmit;
        public float _yEmit;

        public void Init(float xEmit, float yEmit, float velocity, float angle, float mass, float rotationalVelocity, float gravity, Color color)
        {
            // The emit point is kept so connected streams can draw the particle relative to the
            // moving emitter.
            this._x = this._xEmit = xEmit;
            this._y = this._yEmit = yEmit;

            // max it opaque now
            this._alpha = 1f;

            this._velocity = velocity;

            this._angle = angle;
			this._mass = mass;
            this._rotationalVelocity = rotationalVelocity;

            this._color = color;

            // Both components are negated, so an angle of 0 starts the particle moving left and 90
            // degrees starts it moving up on screen.
            this._dx = (float)(-Math.Cos(this._angle) * this._velocity);
            this._dy = (float)(-Math.Sin(this._angle) * this._velocity);

            this.Active = true;
        }

	    /// <summary>
	    /// Called fromw the emitter's update routine to update the graphic's rotation over time if that particle's graphic handles rotation
	    /// </summary>
		public void Rotate()
		{
			// No graphic or zero spin means nothing to rotate.
			if (this._rotationalVelocity != 0 && this.Graphic != null)
				this.Graphic.Rotate(this._rotationalVelocity);
		}
    }

    /// <summary>
    /// An edge of a triangle or square is defined with two points. This class represents an edge of a multivertex particle graphic
    /// primitive shape
    /// </summary>
    public class ParticleGraphicEdge
    {
        /// <summary>
        /// Edge from _pt1 to _pt2; the random point is picked per axis, which stays on the edge
        /// because every edge used is horizontal or vertical.
        /// </summary>
        public Vector2 _pt1;
        public Vector2 _pt2;

        public ParticleGraphicEdge(float x1, float y1, float x2, float y2)
        {
            this._pt1 = new Vector2(x1, y1);
            this._pt2 = new Vector2(x2, y2);
        }

        // returns a random point that falls along the two points described for this instance as starting and ending coordinates of the edge 
        public Vector2 GetRandomPointOnEdge()
        {
            return new Vector2(Utils.GetRandomRangeFloat(this._pt1.X, this._pt2.X), Utils.GetRandomRangeFloat(this._pt1.Y, this._pt2.Y));
        }
    }
}
