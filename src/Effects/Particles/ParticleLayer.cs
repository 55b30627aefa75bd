using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FingaNinja;
using Drawing;

namespace Effects.Particles
{
	/// <summary>
	/// Fixed pool of emitters that are reused; each draws its own particles.
	/// </summary>
	public class ParticleLayer
	{
		/// <summary>
		/// The maximum number of outstanding / in use Emitters allowed at any one time total
		/// </summary>
		private const int MAX_EMITTERS = 30;

		/// <summary>
		/// The list of emitters (which draw their particles themselves from that class)
		/// </summary>
		private Emitter[] _emitters = new Emitter[MAX_EMITTERS];

		// the number of active emitters
		public int _numActiveEmitters;

		public ParticleLayer(PrimitiveBatch primitiveBatch)
		{
			// populate the emitter array with emitters to draw with later
			for (int i = 0; i < MAX_EMITTERS; i++)
				this._emitters[i] = new Emitter(primitiveBatch);
		}

		/// <summary>
		/// Same as CreateEmitter followed by Start; it returns null when the pool is full, so
		/// callers must check.
		/// </summary>
		public Emitter CreateAndStartEmitter(float x, float y, int numParticlesToEmit, float velocityBeg, float velocityEnd, float angleBeg, float angleEnd, float massBeg, float massEnd, int emitMillis, int fadeOutMillis, float gravity, Color[] colorRange, int particleType, bool streamConnectedToEmitter, bool applyRotation)
		{
			var emitter = this.CreateEmitter(x, y, numParticlesToEmit, velocityBeg, velocityEnd, angleBeg, angleEnd, massBeg, massEnd, emitMillis, fadeOutMillis, gravity, colorRange, particleType, streamConnectedToEmitter, applyRotation);
			if (emitter != null)
				emitter.Start();

			return emitter;
		}

		/// <summary>
		/// Hands out the first inactive emitter, initialized but not started; it stays ready until
		/// Start is called on it.
		/// </summary>
		public Emitter CreateEmitter(float x, float y, int numParticlesToEmit, float velocityBeg, float velocityEnd, float angleBeg, float angleEnd, float massBeg, float massEnd, int emitMillis, int fadeOutMillis, float gravity, Color[] colorRange, int particleType, bool streamConnectedToEmitter, bool applyRotation)
		{
			foreach (var emitter in this._emitters)
			{
				// grab the first unused/inactive emitter and initialize it
				if (emitter.IsInactive())
				{
					emitter.Init(x, y, numParticlesToEmit, velocityBeg, velocityEnd, angleBeg, angleEnd, massBeg, massEnd, emitMillis, fadeOutMillis, gravity, colorRange, particleType,
						streamConnectedToEmitter, applyRotation);

					return emitter;
				}
			}

			return null;
		}

		
		/// <summary>
		/// Updates all emitters that are currently active
		/// </summary>
		/// <param name="gameTime">Game time used for updating any emitter motion, positions, etc</param>
		public void Update(GameTime gameTime)
		{
			// Counted afresh each frame after updating, so emitters that finished this frame are
			// already left out.
			this._numActiveEmitters = 0;

			// update any outstanding emitters now
			foreach (var emitter in this._emitters)
			{
				// Every emitter is updated; inactive and ready ones return at once.
				emitter.Update(gameTime);
				if (!emitter.IsInactive())
					this._numActiveEmitters++;
			}
		}

		/// <summary>
		/// Draws all enabled emitters
		/// </summary>
		/// <param name="gameTime">game time for animation purposes if there is any -- might also need this for emitter position motion if
		/// such a thing is supported</param>
		public void Draw(GameTime gameTime)
		{
			// run through all emitters and draw them
			foreach (var emitter in this._emitters)
				emitter.Draw(gameTime);
		}
	}
}
