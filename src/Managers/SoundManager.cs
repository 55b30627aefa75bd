/*
 * Plays the game's sound effects and music. LoadSounds must run first: it builds a pool of four
 * slots and loads every effect. PlaySoundEffect maps a numeric id to an effect and a priority,
 * then PlayPooledSoundEffect chooses a pool slot to play it. Plays are skipped while the global
 * sound setting is off, and ForcePlaySoundEffect briefly overrides that setting. Music goes
 * through the static MediaPlayer, whose volume one Tweener at a time fades between 0 and 1. The
 * overloads that take pauseMillis defer the call with a System.Timers timer, so the deferred play
 * runs on a timer thread.
 */
using System.Timers;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input.Touch;
using FingaNinja;
using XNATweener;

namespace Managers
{
	/// <summary>
	/// Pool slot that records the priority and duration of the last effect played through it. Play
	/// stores both values and then starts the effect.
	/// </summary>
	public class TrackableSoundEffect
	{
		public int Priority { get; set; }
		public int DurationMillis { get; set; }
		public void Play(SoundEffect soundEffect, int durationMillis, int priority) {
			DurationMillis = durationMillis;
			Priority = priority;
			soundEffect.Play();
			
		}
	}
	
	
	
	public class SoundManager
	{
		/// <summary>
		/// Ids accepted by PlaySoundEffect. SND_NONE and SND_MUSIC match no case in its switch, so
		/// passing either plays nothing.
		/// </summary>
		public const int SND_NONE = 0;
		public const int SND_BUTTON_CLICK = 1;
		public const int SND_GONG = 2;
		public const int SND_HIT_BOMB = 3;
		public const int SND_HIT_FLAPPY = 4;
		public const int SND_HIT_FUGU = 5;
		public const int SND_HIT_KICK = 6;
		public const int SND_HIT_KNIFE = 7;
		public const int SND_HIT_PUNCH = 8;
		public const int SND_HIT_SMASH = 9;
		public const int SND_LEVEL_UP_FLUTE = 10;
		public const int SND_LEVEL_UP_MANGA = 11;
		public const int SND_NINJA_DEAD = 12;
		public const int SND_NINJA_HIT = 13;
		public const int SND_OOH = 14;
		public const int SND_SPEECH_BELT_LIGHTNING = 15;
		public const int SND_SPEECH_BELT_EARTH = 16;
		public const int SND_SPEECH_BELT_WATER = 17;
		public const int SND_SPEECH_BELT_WIND = 18;
		public const int SND_SPEECH_BELT_FIRE = 19;
		public const int SND_SPEECH_BIRDY = 20;
		public const int SND_SPEECH_FINGA_NINJA = 21;
		public const int SND_SPEECH_FUGU = 22;
		public const int SND_YELL_1 = 23;
		public const int SND_YELL_2 = 24;
		public const int SND_YELL_3 = 25;
		public const int SND_YELL_4 = 26;
		public const int SND_MUSIC = 1000;
		
		private SoundEffect _sndButtonClick;
		private SoundEffect _sndGong;
		private SoundEffect _sndHitBomb;
		private SoundEffect _sndHitFlappy;
		private SoundEffect _sndHitFugu;
		private SoundEffect _sndHitKick;
		private SoundEffect _sndHitKnife;
		private SoundEffect _sndHitPunch;
		private SoundEffect _sndHitSmash;
		private SoundEffect _sndLevelUpFlute;
		private SoundEffect _sndLevelUpManga;
		private SoundEffect _sndNinjaDead;
		private SoundEffect _sndNinjaHit;
		private SoundEffect _sndOoh;
		private SoundEffect _sndSpeechBeltLightning;
		private SoundEffect _sndSpeechBeltEarth;
		private SoundEffect _sndSpeechBeltWater;
		private SoundEffect _sndSpeechBeltWind;
		private SoundEffect _sndSpeechBeltFire;
		private SoundEffect _sndSpeechBirdy;
		private SoundEffect _sndSpeechFingaNinja;
		private SoundEffect _sndSpeechFugu;
		private SoundEffect _sndYell1;
		private SoundEffect _sndYell2;
		private SoundEffect _sndYell3;
		private SoundEffect _sndYell4;
		
		/// <summary>
		/// Earliest time in milliseconds at which the fugu speech may play again. It starts at 0.
		/// </summary>
		private long _nextFuguSpeechAllowed;
		/// <summary>
		/// Fixed set of NUM_SOUND_EFFECTS_IN_POOL slots that PlayPooledSoundEffect reuses. It caps
		/// how many pooled plays are tracked.
		/// </summary>
		private TrackableSoundEffect[] _soundEffectPool;
		
		protected long CurrMillis { get; set; }
		
		private const int NUM_SOUND_EFFECTS_IN_POOL = 4;
		/// <summary>
		/// A higher number wins when a new sound has to take over a busy slot.
		/// </summary>
		private const int SOUND_PRIORITY_LOW = 0;
		private const int SOUND_PRIORITY_MEDIUM = 1;
		private const int SOUND_PRIORITY_HIGH = 2;
		
		public void LoadSounds(ContentManager content) {
			// The pool must exist before any effect is played, because PlayPooledSoundEffect
			// queries it without a null check.
			_soundEffectPool = new TrackableSoundEffect[NUM_SOUND_EFFECTS_IN_POOL];
			for (int i=0; i<_soundEffectPool.Length; i++) {
				_soundEffectPool[i] = new TrackableSoundEffect();
			}
			
			_sndButtonClick = content.Load<SoundEffect>("Sounds\\hit-punch");
			_sndGong = content.Load<SoundEffect>("Sounds\\gong");
			_sndHitBomb = content.Load<SoundEffect>("Sounds\\hit-bomb");
			_sndHitFlappy = content.Load<SoundEffect>("Sounds\\hit-flappy");
			_sndHitFugu = content.Load<SoundEffect>("Sounds\\hit-fugu");
			_sndHitKick = content.Load<SoundEffect>("Sounds\\hit-kick");
			_sndHitKnife = content.Load<SoundEffect>("Sounds\\hit-knife");
			_sndHitPunch = content.Load<SoundEffect>("Sounds\\hit-punch");
			_sndHitSmash = content.Load<SoundEffect>("Sounds\\hit-smash");
			_sndLevelUpFlute = content.Load<SoundEffect>("Sounds\\level-up-flute");
			_sndLevelUpManga = content.Load<SoundEffect>("Sounds\\level-up-manga");
			_sndNinjaDead = content.Load<SoundEffect>("Sounds\\ninja-dead");
			_sndNinjaHit = content.Load<SoundEffect>("Sounds\\ninja-hit");
			_sndOoh = content.Load<SoundEffect>("Sounds\\ooh");
			_sndSpeechBirdy = content.Load<SoundEffect>("Sounds\\speech-birdy");
			_sndSpeechBeltLightning = content.Load<SoundEffect>("Sounds\\speech-belt-lightning");
			_sndSpeechBeltEarth = content.Load<SoundEffect>("Sounds\\speech-belt-earth");
			_sndSpeechBeltWater = content.Load<SoundEffect>("Sounds\\speech-belt-water");
			_sndSpeechBeltWind = content.Load<SoundEffect>("Sounds\\speech-belt-wind");
			_sndSpeechBeltFire = content.Load<SoundEffect>("Sounds\\speech-belt-fire");
			_sndSpeechFingaNinja = content.Load<SoundEffect>("Sounds\\speech-finga-ninja");
			_sndSpeechFugu = content.Load<SoundEffect>("Sounds\\speech-fugu");
			_sndYell1 = content.Load<SoundEffect>("Sounds\\yell-1");
			_sndYell2 = content.Load<SoundEffect>("Sounds\\yell-2");
			_sndYell3 = content.Load<SoundEffect>("Sounds\\yell-3");
			_sndYell4 = content.Load<SoundEffect>("Sounds\\yell-4");
		}
		
		private SoundEffectInstance GetSoundEffectInstance(ContentManager content, string path) {
			return content.Load<SoundEffect>(path).CreateInstance();
		}
		
		public void PlaySoundEffect(int sndId, long pauseMillis) {
			// The timer fires after pauseMillis. Stopping it inside the handler makes it fire once
			// instead of repeating every interval. The handler runs on a thread-pool thread, not
			// on the game loop.
			Timer pauseBeforePlaying = new Timer(pauseMillis);
			pauseBeforePlaying.Elapsed += (sender1, e1) => {
				PlaySoundEffect(sndId);
				pauseBeforePlaying.Stop();
			};
			pauseBeforePlaying.Start();
		}
		
		public void PlaySoundEffect(int sndId) {
			// When sound is disabled this returns before any effect is touched, so CurrMillis and
			// the fugu throttle stay unchanged.
			if (!Game1.SettingSound) { return; }
			CurrMillis = Utils.GetCurrentMillis();
			switch (sndId) {
				case SND_BUTTON_CLICK: PlayPooledSoundEffect(_sndButtonClick, 0, SOUND_PRIORITY_MEDIUM); break;
				case SND_GONG: PlayPooledSoundEffect(_sndGong, 0, SOUND_PRIORITY_MEDIUM); break;
				case SND_HIT_BOMB: PlayPooledSoundEffect(_sndHitBomb, 0, SOUND_PRIORITY_MEDIUM); break;
				case SND_HIT_FLAPPY: PlayPooledSoundEffect(_sndHitFlappy, 0, SOUND_PRIORITY_HIGH); break;
				case SND_HIT_FUGU: PlayPooledSoundEffect(_sndHitFugu, 0, SOUND_PRIORITY_MEDIUM); break;
				case SND_HIT_KICK: PlayPooledSoundEffect(_sndHitKick, 0, SOUND_PRIORITY_MEDIUM); break;
				case SND_HIT_KNIFE: PlayPooledSoundEffect(_sndHitKnife, 0, SOUND_PRIORITY_MEDIUM); break;
				case SND_HIT_PUNCH: PlayPooledSoundEffect(_sndHitPunch, 0, SOUND_PRIORITY_MEDIUM); break;
				case SND_HIT_SMASH: PlayPooledSoundEffect(_sndHitSmash, 0, SOUND_PRIORITY_MEDIUM); break;
				case SND_LEVEL_UP_FLUTE: PlayPooledSoundEffect(_sndLevelUpFlute, 0, SOUND_PRIORITY_HIGH); break;
				case SND_LEVEL_UP_MANGA: PlayPooledSoundEffect(_sndLevelUpManga, 0, SOUND_PRIORITY_HIGH); break;
				case SND_NINJA_DEAD: PlayPooledSoundEffect(_sndNinjaDead, 0, SOUND_PRIORITY_HIGH); break;
				case SND_NINJA_HIT: PlayPooledSoundEffect(_sndNinjaHit, 0, SOUND_PRIORITY_HIGH); break;
				case SND_OOH: PlayPooledSoundEffect(_sndOoh, 0, SOUND_PRIORITY_HIGH); break;
				case SND_SPEECH_BELT_LIGHTNING: PlayPooledSoundEffect(_sndSpeechBeltLightning, 0, SOUND_PRIORITY_HIGH); break;
				case SND_SPEECH_BELT_EARTH: PlayPooledSoundEffect(_sndSpeechBeltEarth, 0, SOUND_PRIORITY_HIGH); break;
				case SND_SPEECH_BELT_WATER: PlayPooledSoundEffect(_sndSpeechBeltWater, 0, SOUND_PRIORITY_HIGH); break;
				case SND_SPEECH_BELT_WIND: PlayPooledSoundEffect(_sndSpeechBeltWind, 0, SOUND_PRIORITY_HIGH); break;
				case SND_SPEECH_BELT_FIRE: PlayPooledSoundEffect(_sndSpeechBeltFire, 0, SOUND_PRIORITY_HIGH); break;
				case SND_SPEECH_BIRDY: PlayPooledSoundEffect(_sndSpeechBirdy, 0, SOUND_PRIORITY_HIGH); break;
				case SND_SPEECH_FINGA_NINJA: PlayPooledSoundEffect(_sndSpeechFingaNinja, 0, SOUND_PRIORITY_HIGH); break;
				// Throttles the fugu speech to at most once per second. Example: a play at 5000 ms
				// sets the limit to 6000. A call at 6000 is skipped, because the time must be
				// strictly greater, and a call at 6001 plays.
				case SND_SPEECH_FUGU: if (CurrMillis > _nextFuguSpeechAllowed) {
					PlayPooledSoundEffect(_sndSpeechFugu, 0, SOUND_PRIORITY_MEDIUM);
					_nextFuguSpeechAllowed = CurrMillis + 1000;
				} break;
				case SND_YELL_1: PlayPooledSoundEffect(_sndYell1, 0, SOUND_PRIORITY_MEDIUM); break;
				case SND_YELL_2: PlayPooledSoundEffect(_sndYell2, 0, SOUND_PRIORITY_MEDIUM); break;
				case SND_YELL_3: PlayPooledSoundEffect(_sndYell3, 0, SOUND_PRIORITY_MEDIUM); break;
				case SND_YELL_4: PlayPooledSoundEffect(_sndYell4, 0, SOUND_PRIORITY_MEDIUM); break;
			}
		}
		
		public void ForcePlaySoundEffect(int sndId) {
			// Temporarily enables sound so the effect plays even when the player has muted it,
			// then restores the previous setting.
			bool oldSetting = Game1.SettingSound;
			Game1.SettingSound = true;
			PlaySoundEffect(sndId);
			Game1.SettingSound = oldSetting;
		}
		
		public void PlayMusic(int sndId, long pauseMillis, bool loop) {
			Timer pauseBeforePlaying = new Timer(pauseMillis);
			pauseBeforePlaying.Elapsed += (sender1, e1) => {
				PlayMusic(sndId, loop);
				pauseBeforePlaying.Stop();
			};
			pauseBeforePlaying.Start();
		}
		
		public void PlayMusic(int sndId, bool loop) {
			if (!Game1.SettingSound) { return; }
			CurrMillis = Utils.GetCurrentMillis();
		}
		
		/// <summary>
		/// Starting a track cancels a running fade and resets the volume to 1. This leaves
		/// FadeInOutMusic free to start a later fade-out, which requires a volume of exactly 1.
		/// </summary>
		private void PlayMusic(Song music, bool loop) {
			if (music != null) {
				// The fade is paused and dropped here, so its PositionChanged handler stops
				// overwriting the new volume.
				if (_tweenMusicFade != null) {
					_tweenMusicFade.Pause();
					_tweenMusicFade = null;
				}
				MediaPlayer.Stop();
				MediaPlayer.IsRepeating = true;
				MediaPlayer.Volume = 1f;
				MediaPlayer.Play(music);
			}
		}
		
		public void PauseMusic() {
			MediaPlayer.Pause();
		}
		public void ResumeMusic() {
			MediaPlayer.Resume();
		}
		public void StopMusic() {
			MediaPlayer.Stop();
		}
		
		private const float FADE_DEFAULT_SECS = 3.5f;
		private Tweener _tweenMusicFade;
		
		public void FadeInOutMusic(bool fadeIn) {
			FadeInOutMusic(fadeIn, FADE_DEFAULT_SECS);
		}
		
		public void FadeInOutMusic(bool fadeIn, float fadeSecs) {
			// Only one fade runs at a time. A fade-in starts only from a volume of exactly 0, and
			// a fade-out only from exactly 1. Any other state is ignored.
			if (!Game1.SettingSound || _tweenMusicFade != null) { return; }
			if (fadeIn && MediaPlayer.Volume != 0) { return; }
			if (!fadeIn && MediaPlayer.Volume != 1) { return; }
			// Music paused by an earlier fade-out is resumed first, so the fade-in is audible.
			if (fadeIn) { MediaPlayer.Resume(); }
			// Tweens from 0 to 1 for a fade-in, or from 1 to 0 for a fade-out, over fadeSecs with
			// a quartic ease-out. Each position change is copied into the player volume.
			_tweenMusicFade = new Tweener((fadeIn ? 0f : 1f), (fadeIn ? 1f : 0f), fadeSecs, Quartic.EaseOut);
			
			_tweenMusicFade.PositionChanged += delegate(float value) {
				MediaPlayer.Volume = _tweenMusicFade.Position;
			};
			// On completion the volume is pinned to its exact end value, and the fade field is
			// cleared so another fade can start. A fade-out also pauses playback.
			_tweenMusicFade.Ended += delegate () {
				_tweenMusicFade = null;
				if (fadeIn) {
					MediaPlayer.Volume = 1f;
				} else {
					MediaPlayer.Volume = 0f;
					MediaPlayer.Pause();
				}
			};
		}

		public void Update(GameTime gameTime) {
		}
		
		/// <summary>
		/// Scratch field reused by every PlayPooledSoundEffect call.
		/// </summary>
		private TrackableSoundEffect _poolSlot;
		
		/// <summary>
		/// Picks a slot in two steps. First it takes the first slot whose DurationMillis is zero or
		/// negative. Otherwise it takes the lowest-priority slot that is strictly below the
		/// requested priority. Example: busy slots with priorities 1, 2, 0 and 1 and a HIGH request
		/// choose the slot with priority 0. A MEDIUM request when every slot is HIGH finds none, so
		/// the sound is dropped.
		/// </summary>
		private void PlayPooledSoundEffect(SoundEffect soundEffect, int durationMillis, int priority) {
			_poolSlot = _soundEffectPool.Where(se => se.DurationMillis <= 0).FirstOrDefault();
			if (_poolSlot == null) {
				_poolSlot = _soundEffectPool.Where(se => se.Priority < priority).OrderBy(se => se.Priority).FirstOrDefault();
			}
			if (_poolSlot != null) {
				_poolSlot.Play(soundEffect, durationMillis, priority);
			}
		}
	}
}
