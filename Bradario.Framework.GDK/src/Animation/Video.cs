/*
 * Plays a list of full-frame textures, one shown at a time, with an optional sound started
 * alongside. Tick holds each frame for FrameDelay calls while Playing and at the end either wraps
 * or stops, calling CompletedCallback in both cases; Draw stretches the current frame texture over
 * the given bounds.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace Bradario.Framework.GDK.Animation
{
	public class Video
	{
		private SoundEffectInstance SoundInstance { get; set; }
		private int NextFrame { get; set; }
		private int CurrentFrame { get; set; }
		private Texture2D CurrentFrameTexture { get; set; }
		public List<Texture2D> VideoFrames { get; set; }
		public SoundEffect Sound { get; set; }
		public AnimationStatus CurrentStatus { get; set; }
		public int FrameDelay { get; set; }
		public bool Loop { get; set; }
		public Action<Video> CompletedCallback { get; set; }

		public Video()
		{

		}

		/// <summary>
		/// VideoFrames must hold at least one texture, since frame 0 is read here.
		/// </summary>
		public Video(List<Texture2D> videoFrames, int frameDelay, bool loop, SoundEffect sound, Action<Video> completedCallback)
		{
			VideoFrames = videoFrames;
			Sound = sound;
            EnsureSoundEffectInstance();
			CurrentFrame = 0;
			Loop = loop;
			FrameDelay = frameDelay;
			NextFrame = FrameDelay;
			CompletedCallback = completedCallback;
			CurrentFrameTexture = VideoFrames[CurrentFrame];
			CurrentStatus = AnimationStatus.Stopped;
		}

        /// <summary>
        /// Creates the sound instance lazily and only once, so a Sound assigned after construction
        /// is still picked up by Start.
        /// </summary>
        private void EnsureSoundEffectInstance()
        {
            if (SoundInstance is null && Sound is not null)
            {
                SoundInstance = Sound.CreateInstance();
            }
        }

		public void Start()
		{
			// Guarded so repeated Start calls don't replay the sound; after Pause, Play resumes
			// the paused instance.
			if (CurrentStatus != AnimationStatus.Playing)
			{
				CurrentStatus = AnimationStatus.Playing;
				EnsureSoundEffectInstance();
				SoundInstance?.Play();
			}
		}

		public void Stop()
		{
			CurrentStatus = AnimationStatus.Stopped;
			CurrentFrame = 0;
			SoundInstance?.Stop(true);
		}

		public void Pause()
		{
			CurrentStatus = AnimationStatus.Stopped;
			SoundInstance?.Pause();
		}

		public void Tick()
		{
			if (CurrentStatus == AnimationStatus.Playing)
			{
				NextFrame--;

				if (NextFrame <= 0)
				{
					if (CurrentFrame + 1 < VideoFrames.Count)
					{
						CurrentFrame++;
						CurrentFrameTexture = VideoFrames[CurrentFrame];
					}
					else
					{
						if (Loop)
						{
							if (CompletedCallback != null)
							{
								CompletedCallback(this);
							}

							CurrentFrame = 0;
							CurrentFrameTexture = VideoFrames[CurrentFrame];
						}
						else
						{
							if (CompletedCallback != null)
							{
								CompletedCallback(this);
							}

							// Set after the callback returns, so for a non-looping video a Start
							// called from inside the callback is undone.
							CurrentStatus = AnimationStatus.Stopped;
						}
					}
					NextFrame = FrameDelay;
				}
			}
		}

		public void Draw(SpriteBatch spriteBatch, Rectangle bounds)
		{
			spriteBatch.Draw(CurrentFrameTexture, bounds, null, Color.White);
		}
	}
}
