using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FingaNinja;
using Drawing;

namespace Effects.Particles
{
	/// <summary>
	/// Pooled particle source: Init loads settings, Start clears and activates the pool, Update
	/// spreads emissions over the emit window and fades particles, and the emitter turns itself
	/// inactive once everything has been emitted and has faded.
	/// </summary>
	public class Emitter
	{
		/// <summary>
		/// Interface for listening for when a particle has been emitted
		/// </summary>
		public IEmitterListener EmitterListener { get; set; }

		/// <summary>
		/// Specifies a random range offset value from the emitter position that particles will start at
		/// </summary>
		public Point ParticleEmissionOffset { get; set; }

		// array indexes for states this Emitter can be in
		public const int STATE_INACTIVE = 0;
		public const int STATE_READY = 1;
		public const int STATE_ACTIVE = 2;

		// array indexes for types of particles this Emitter can use
		public const int PARTICLE_TYPE_INVISIBLE = 0;
		public const int PARTICLE_TYPE_TRIANGLE = 1;
		public const int PARTICLE_TYPE_SQUARE = 2;

		/// <summary>
		/// Fixed pool size; requests beyond this are clamped in Init and EmitParticle does nothing
		/// once every slot is active.
		/// </summary>
		private const int MAX_PARTICLES = 150;

		// create an array of particles -- this will be the maximum number of particles any Emitter can ever emit
		public Particle[] _particles = new Particle[MAX_PARTICLES];

		// scalar we apply to particle velocity to get its rotational velocity
		private const float ROTATIONAL_VELOCITY_SCALAR = 0.35f;

		// this Emitter's state
		private int _state;

		// x and y coordinates of this Emitter
		private float _x;
		private float _y;

		// set at _init(), determines the number of particles this Emitter will emit (might be limited by caller)
		private int _numParticlesToEmit;

		// the velocity range between which the Emitter will set a new emitted particle's velocity to
		// a random value
		private float _velocityBeg;
		private float _velocityEnd;

		// the angle range between which the Emitter will set a new emitted particle's angle to a
		// random value
		private float _angleBeg;
		private float _angleEnd;

		// the mass range between which the Emitter will set a new emitted particle's mass to a
		// random value
		private float _massBeg;
		private float _massEnd;

		// number of milliseconds during which the number of particles to emit will be evenly distributed.
		// when this number of milliseconds has passed, all particles have been emitted
		private int _emitMillis;

		// number of milliseconds it will take a particle to fade to zero opacity
		private int _fadeOutMillis;

		// set at _init(). the latter the gravitational downwards velocity that will be added to a
		// particle during its update while it is traveling
		private float _gravity;

		// set at _init() and later by the caller. the overall rotation of the Emitter will always be
		// added to a particle's emitted angle before it is processed anywhere
		private float _rotation;

		// range of colors that will be applied to each emitted particle. will be chosen randomly
		private Color[] _colorRange;

		// determines how each particle graphic is drawn and even updated, whether it's been gathered
		// from an image (which will never be used in the future) or which primitives are used from
		// XNA to create its shape
		private int _particleType;

		// if this value is true, the particles will only be drawn with respect to the Emitter,
		// otherwise they will be drawn to their own absolute coordinates
		private bool _streamConnectedToEmitter;

		// if this value is true, the particles will be updated with a rotational velocity -- this
		// requires a little more handling on our part but can make some particle streams look MUCH
		// better
		private bool _applyRotation;

		// current number of active particles from this emitter
		private int _numActiveParticles;

		// number of particles emitted since last call to _start
		private int _numParticlesEmitted;

		// set at _init, the total elapsed time since the last particle was emitted. used to determine
		// how a particle emission should look
		public float _millisSinceLastEmission;

		/// <summary>
		/// shared instance of PrimitiveBatch used to draw the particles
		/// </summary>
		private PrimitiveBatch _primitiveBatch;

		// particle mass range
		public const int MIN_MASS = 5;
		public const int MAX_MASS = 25;

		/// <summary>
		/// Returns a new Emitter instance
		/// </summary>
		/// <param name="primitiveBatch">a shared instance of PrimitiveBatch used to draw the particles</param>
		public Emitter(PrimitiveBatch primitiveBatch)
		{
			this._primitiveBatch = primitiveBatch;

			// create all particles upfront
			for (int i = 0; i < MAX_PARTICLES; i++)
			{
				this._particles[i] = new Particle();
			}
		}

		/// <summary>
		/// Initializes the Emitter
		/// </summary>
		/// <param name="x">the horizontal coordinate where the Emitter will be located</param>
		/// <param name="y">the vertical coordinate where the Emitter will be located</param>
		/// <param name="numParticlesToEmit">the number of particles the Emitter will emit, but could
		/// be limited by execution context</param>
		/// <param name="velocityBeg">begin velocity of all emittable particles which will be chosen
		/// randomly</param>
		/// <param name="velocityEnd">end velocity of all emittable particles which will be chosen
		/// randomly</param>
		/// <param name="angleBeg">begin angle (degrees) of all emittable particles which will be chosen
		/// randomly</param>
		/// <param name="angleEnd">end angle (degrees) of all emittable particles which will be chosen
		/// randomly</param>
		/// <param name="massBeg">begin mass of all emittable particles which will be chosen randomly
		/// -- this value also determines size of the particle</param>
		/// <param name="massEnd">end mass of all emittable particles which will be chosen randomly
		/// -- this value also determines size of the particle</param>
		/// <param name="emitMillis">amount of milliseconds it will take to emit all particles, those
		/// emissions will be evenly spaced out throughout the entire millisecond window</param>
		/// <param name="fadeOutMillis">amount of milliseconds it will take a particle to fade
		/// out and disappear completely</param>
		/// <param name="gravity">velocity downwards that each particle should have applied to it
		/// during its update while traveling</param>
		/// <param name="colorRange">colors that could be chosen for a particle instance, it will
		/// be chose rendomly</param>
		/// <param name="particleType">determines if there should be no particles emitted
		/// (PARTICLE_TYPE_INVISIBLE), emit triangles (PARTICLE_TYPE_TRIANGLE) or emit squares
		/// (PARTICLE_TYPE_SQUARE)</param>
		/// <param name="streamConnectedToEmitter">if true, the particles will only be drawn
		/// with respect to the Emitter, otherwise they will be drawn to their own absolute
		/// cooridnates</param>
		/// <param name="applyRotation">if true, the particles will be updated with a rotational
		/// velocity -- this requires a little more handling on our part but can make some particle
		/// streams look MUCH better</param>
		public void Init(float x, float y, int numParticlesToEmit, float velocityBeg, float velocityEnd, float angleBeg, float angleEnd, float massBeg, float massEnd, int emitMillis, int fadeOutMillis, float gravity, Color[] colorRange, int particleType,
			bool streamConnectedToEmitter, bool applyRotation)
		{
			this._x = x;
			this._y = y;

			// set aside number of particles requested, but if this number exceeds the max possible limit, only
			// emit aw much as we can
			this._numParticlesToEmit = numParticlesToEmit > MAX_PARTICLES ? MAX_PARTICLES : numParticlesToEmit;

			// set aside requested velocity range for emit begin and end (the end velocity will be a random value
			// between the begin and end)
			this._velocityBeg = velocityBeg;
			this._velocityEnd = velocityEnd;

			// set aside requested angle range for emit begin and end (the end angle will be a random value
			// between the begin and end)
			this._angleBeg = angleBeg;
			this._angleEnd = angleEnd;

			// set aside requested mass range for emit begin and end (the end angle will be a random value
			// between the begin and end)
			this._massBeg = massBeg < MIN_MASS ? MIN_MASS : massBeg;
			this._massEnd = massEnd > MAX_MASS ? MAX_MASS : massEnd;

			// set aside how many milliseconds it should take to emit all particles requested
			this._emitMillis = emitMillis;

			// set aside how many milliseconds a particle should take to fade out
			this._fadeOutMillis = fadeOutMillis;

			// set aside gravity velocity, this will be added to the particle's downwards velocity while it is
			// traveling
			this._gravity = gravity;

			// load up the array of color the emitter could use
			this._colorRange = colorRange;

			// static value that determines what particle graphic generator to use: one for triangles, one for
			// squares
			this._particleType = particleType;

			// set this to rotate all particles together with respect to the emitter position, or don't and
			// let them each fend for their own
			this._streamConnectedToEmitter = streamConnectedToEmitter;

			// set this to apply a rotation velocity to particles while they travel or not
			this._applyRotation = applyRotation;

			// zero out the number of emitted or active particles
			this._numActiveParticles = 0;
			this._numParticlesEmitted = 0;

			// set this emitter to ready so it's ready for an emission instantly
			this._state = STATE_READY;
		}

		/// <summary>
		/// Sets the Emitter into an "active" state so when update and draw run, particles will actually be emitted.
		/// Until this method is called, the emitter is "asleep" and not doing anything
		/// </summary>
		public void Start()
		{
			// Resetting the counters and every particle's Active flag lets a reused emitter start
			// from a clean pool.
			this._numActiveParticles = 0;
			this._millisSinceLastEmission = 0;
			this._numParticlesEmitted = 0;

			// flag all available particles as inactive upfront
			foreach (var particle in this._particles)
				particle.Active = false;

			this._state = STATE_ACTIVE;
		}

		/// <summary>
		/// Stops this Emitter from emitting any more particles. The number of emissions is then set to the current
		/// number of particles already emitted
		/// </summary>
		public void Stop()
		{
			// Makes the emit loop in Update stop while particles already out keep fading; the
			// emitter goes inactive once they are gone.
			this._numParticlesToEmit = this._numParticlesEmitted;
		}

		/// <summary>
		/// Initializes a new particle to be used in the emission
		/// </summary>
		private void EmitParticle()
		{
			// Takes the first free slot; if none is free nothing is emitted but neither counter
			// changes either.
			foreach (var particle in this._particles)
			{
				// only look for un unused particle in the array -- forget about the whole "creating a new one when missing" thing
				// we did on the web version, it's way too resource panic-inducing
				if (!particle.Active)
				{
					// let the world know a particle was emittee
					if (this.EmitterListener != null)
						this.EmitterListener.ParticleEmitted(particle);

					// grab a random angle, the angle determines the particle graphic rotation so a triangle with an angle of 0 will
					// point to the right, the angle will be processed after emitting to determine the velocity the
					// particle will initially travel at
					float angle = Utils.GetRandomRangeFloat(this._angleBeg, this._angleEnd);
					// make sure then new angle is with respect to the emitter's rotation as well (emitter could have had the Rotate()
					//  method called on it during or before update and if particle isn't with respect to this,
					// the particle stream will never update with respect to the emitter because particles won't rotate after they're
					// emitted
					angle += this._rotation;
					// make sure the level angle falls between 0 and 360
					if (angle < 0)
						angle = 360f + angle;
					else if (angle > 360)
						angle = angle - 360f;
					// now convert to radians, we draw a lot in radians because the XNA framework draws in them,
					// I'm sorta used to working in degrees so I do that too
					angle = Utils.DegreesToRadians(angle);

					// get rnadom mass that will subsequently determine the velocity it will travel at
					float mass = Utils.GetRandomRangeFloat(this._massBeg, this._massEnd);
					// determine the velocity based on the mass we're using, this is a linear calculation because
					// when I would use an exponential calculation, often very large particles captured way too
					// much time at a higher velocity to keep me very happy
					float velocity = Utils.GetScaledValueFloat(mass, MIN_MASS, MAX_MASS, 1f, 0.01f);

					// get the origin of where the particle will emit from -- it could be offset from the emitter position if
					// the emitter's particle offset properties have values greater than zero
					float emitX = this._x;
					// An offset of zero or less means every particle leaves from the exact emitter
					// point.
					if (this.ParticleEmissionOffset.X > 0)
						emitX = Utils.GetRandomRangeFloat(this._x - this.ParticleEmissionOffset.X, this._x + this.ParticleEmissionOffset.X);
					float emitY = this._y;
					if (this.ParticleEmissionOffset.Y > 0)
						emitY = Utils.GetRandomRangeFloat(this._y - this.ParticleEmissionOffset.Y, this._y + this.ParticleEmissionOffset.Y);

					// pick a random color form the color list provided to the emitter
					Color color = this._colorRange != null ? this._colorRange[Utils.GetRandomRangeInt(0, this._colorRange.Length - 1)] : Color.White;

					// puts this particle on the starting block for whoever's calling this method
					particle.Init(emitX, emitY, velocity * Utils.GetRandomRangeFloat(this._velocityBeg, this._velocityEnd), angle, mass,
						(this._applyRotation ? velocity * Emitter.ROTATIONAL_VELOCITY_SCALAR : 0), this._gravity, color);

					// The invisible type gets no new graphic, and Draw skips that emitter
					// entirely.
					switch (this._particleType)
					{
						case Emitter.PARTICLE_TYPE_TRIANGLE:
							particle.Graphic = new ParticleGraphicTriangle(mass);
							break;
						case Emitter.PARTICLE_TYPE_SQUARE:
							particle.Graphic = new ParticleGraphicSquare(mass);
							break;
					}

					// increment our active particle count
					this._numActiveParticles++;
					this._numParticlesEmitted++;

					// may as well break here as we've updated the first, unused particle we found and we can get out of this dodgy
					// loop
					break;
				}
			}
		}

		/// <summary>
		/// Moves this emitter to the given <paramref name="position"/>
		/// </summary>
		/// <param name="position">The new position of the emitter</param>
		public void Move(Vector2 position)
		{
			this._x = position.X;
			this._y = position.Y;
		}

		/// <summary>
		/// <para>Sets the rotation of where to emit new particles based on a <paramref name="angleDegrees"/> amount. New particles will
		/// emit based on the number specified to <see cref="Init"/></para>
		/// <para>This method does not cause a re-emission of particles that were emitted atdiffrerent rotations, it will influence only future
		/// emissions only</para>
		/// </summary>
		/// <param name="angleDegrees">The amount of degrees to rotate new particles emissions</param>
		public void Rotate(float angleDegrees)
		{
			this._rotation = angleDegrees;
		}

		/// <summary>
		/// Updates the emitter. If there are particles to emit based on the parameters provided to <see cref="Init"/>, the emitter wll emit
		/// a new particle, update an existing one, or do nothing
		/// </summary>
		/// <param name="gameTime">XNA framework parameter holding amount of time that has passed since last update</param>
		public void Update(GameTime gameTime)
		{
			// do nothing unless active
			if (this._state != STATE_ACTIVE)
				return;

			// check for new particle emission
			if (this._numParticlesEmitted < this._numParticlesToEmit)
			{
				// Accumulates time since the last batch; the batch size is the fraction of the
				// emit window passed times the total count. For example with 100 particles over
				// 1000 ms, a 16 ms frame gives 1 particle, while a 5 ms frame gives 0 and the time
				// keeps building.
				this._millisSinceLastEmission += gameTime.ElapsedGameTime.Milliseconds;
				// get amount of particles that should've been emitted based on the number of total particles and the duration they should emit over
				// if the emit time is zero or less, that means emit all of them immediately
				var numParticlesToActuallyEmit = this._emitMillis > 0 ? (int)((this._millisSinceLastEmission / this._emitMillis) * this._numParticlesToEmit) : this._numParticlesToEmit;
				if (numParticlesToActuallyEmit > 0)
				{
					// reset this so we can determine next time when to emit
					this._millisSinceLastEmission = 0;

					for (int i = 0; i < numParticlesToActuallyEmit && this._numParticlesEmitted < this._numParticlesToEmit; i++)
						this.EmitParticle();
				}
			}

			// update existing active particles
			foreach (var particle in this._particles)
			{
				if (particle.Active)
				{
					// update particle position based on its velocity
					particle._x += particle._dx;
					particle._y += particle._dy;

					// update particle downwards velocity based on gravity
					particle._dy += this._gravity;

					// rotate if we need to
					particle.Rotate();

					// update particle transparency to fade it out and eventually disappear based on the fade out duration
					var fadeStep = (float)gameTime.ElapsedGameTime.Milliseconds / this._fadeOutMillis;
					particle._alpha -= fadeStep;
					if (particle._alpha <= 0)
					{
						// this particle's useful lifetime has come to an end--deactivate it so we can reuse it
						particle.Active = false;
						this._numActiveParticles--;
					}
				}
			}

			// determine if this emitter is inactive now because the particles are done or it has emitted all we wanted
			// it to and all are finished doing their thang
			if (this._numActiveParticles <= 0 && this._numParticlesEmitted >= this._numParticlesToEmit)
			{
				// bye-bye
				this.EmitterListener = null;
				this._state = STATE_INACTIVE;
			}
		}

		/// <summary>
		/// Draws all active particles to the screen
		/// </summary>
		public void Draw(GameTime gameTime)
		{
			if (this._state != STATE_ACTIVE || this._particleType == PARTICLE_TYPE_INVISIBLE)
				return;

			// All particles of one emitter go into a single triangle-list batch, so each graphic
			// must add whole triangles.
			this._primitiveBatch.Begin(PrimitiveType.TriangleList);
					
			foreach (var particle in this._particles)
			{
				// only draw active particles
				if (!particle.Active || particle.Graphic == null)
					continue;

				if (this._streamConnectedToEmitter)
					particle.Graphic.Draw(this._primitiveBatch, this._x - particle._xEmit + particle._x, this._y - particle._yEmit + particle._y, particle._color * particle._alpha);
				else
					particle.Graphic.Draw(this._primitiveBatch, particle._x, particle._y, particle._color * particle._alpha);
			}

			this._primitiveBatch.End();
		}

		/// <summary>
		/// Determines if this emitter is currently unused/inactive
		/// </summary>
		/// <returns>bool</returns>
		public bool IsInactive()
		{
			return this._state == STATE_INACTIVE;
		}
	}
}
