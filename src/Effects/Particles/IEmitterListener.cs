namespace Effects.Particles
{
	/// <summary>
	/// Interface to receive emitter events.
	/// </summary>
	public interface IEmitterListener
	{
		/// <summary>
		/// Called for each particle an emitter releases.
		/// </summary>
		void ParticleEmitted(Particle particle);
	}
}
