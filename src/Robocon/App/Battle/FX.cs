/*
 * A composite effect that starts several child effects together, each offset by its own delay. The
 * caller's callback runs through a shared counter callback once every child slot has reported.
 * Null children report immediately and count as finished. IsPlaying and IsPaused track the
 * composite state across Play, Pause, UnPause and Stop.
 */
using System;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.FX;
using UnityEngine;

namespace BridaFen.Robocon.App.Battle
{
	public class FX : IFX
	{
		/// <summary>
		/// Parallel to _delays; the constructor enforces equal lengths.
		/// </summary>
		private readonly IFX[] _fxs;
		private readonly float[] _delays;

		/// <summary>
		/// Visual and camera effects start at offset 0 and the sound at sfxDelay; for example, with
		/// sfxDelay 0.5 the sound starts half a second after the others.
		/// </summary>
		public FX(IVFX vfx, ISFX sfx, float sfxDelay, ICameraFX cameraFX) : this(new IFX[] { vfx, sfx, cameraFX }, new[] { 0f, sfxDelay, 0f })
		{}

		public FX(IFX[] fxs, float[] delays)
		{
			if (fxs == null)
			{
				throw new ArgumentNullException("fxs");
			}
			if (delays == null)
			{
				throw new ArgumentNullException("delays");
			}
			if (delays.Length != fxs.Length)
			{
				throw new ArgumentOutOfRangeException("delays", "delays.Length != fxs.Length");
			}
			_fxs = fxs;
			_delays = delays;
		}

		public bool IsPlaying { get; private set; }

		public bool IsPaused { get; private set; }

		public void Dispose()
		{
			foreach (var fx in _fxs)
			{
				if (fx == null)
				{
					continue;
				}
				fx.Dispose();
			}
		}

		public void Play(Action callback = null)
		{
			Play(0f, callback);
		}

		public void Play(float delay, Action callback = null)
		{
			Play(delay, 0f, callback);
		}

		/// <summary>
		/// Throws if already playing, and calls the callback at once if there are no children. A
		/// child whose own delay reaches a positive timeout is counted as finished without playing.
		/// For example, delay 1, timeout 2 and child delay 0.5 give child Play(1.5, 1.5). A timeout
		/// of 0 skips no child.
		/// </summary>
		public void Play(float delay, float timeout, Action callback = null)
		{
			if (IsPlaying)
			{
				throw new InvalidOperationException("Can't play an already playing FX!");
			}

			if (_fxs.Length <= 0)
			{
				if (callback != null)
				{
					callback();
				}
				return;
			}

			IsPlaying = true;
			IsPaused = false;

			// Given the child count, and every slot calls it once on every path below, so
			// IsPlaying is cleared in the completion lambda rather than here.
			var playCallback = CallbackHelper.CreateIncrementalCallback(_fxs.Length, () =>
			{
				IsPlaying = false;
				if (callback != null)
				{
					callback();
				}
			});

			for (var i = 0; i < _fxs.Length; i++)
			{
				//Callbacks could be delivered in the same frame (with null fxs for instance)
				if (_fxs[i] == null)
				{
					playCallback();
				}
				else if (timeout > 0f && _delays[i] >= timeout)
				{
					playCallback();
				}
				else
				{
					_fxs[i].Play(delay + _delays[i], timeout - _delays[i], playCallback);
				}
			}
		}

		public void Pause()
		{
			// A no-op unless playing and not yet paused.
			if (!IsPlaying || IsPaused)
			{
				return;
			}

			foreach (var fx in _fxs)
			{
				if (fx == null)
				{
					continue;
				}
				fx.Pause();
			}

			IsPaused = true;
		}

		public void UnPause(Action callback = null)
		{
			UnPause(0f, callback);
		}

		public void UnPause(float delay, Action callback = null)
		{
			// When not paused, it reports at once; IsPaused is cleared only in the counter
			// callback after all children resume.
			if (!IsPaused)
			{
				if (callback != null)
				{
					callback();
				}
				return;
			}

			if (_fxs.Length <= 0)
			{
				if (callback != null)
				{
					callback();
				}
				return;
			}

			var unpauseCallback = CallbackHelper.CreateIncrementalCallback(_fxs.Length, () =>
			{
				IsPaused = false;
				if (callback != null)
				{
					callback();
				}
			});

			foreach (var fx in _fxs)
			{
				//Callbacks could be delivered in the same frame (with null fxs for instance)
				if (fx == null)
				{
					unpauseCallback();
				}
				else
				{
					fx.UnPause(delay, unpauseCallback);
				}
			}
		}

		public void Stop(Action callback = null)
		{
			Stop(0f, callback);
		}

		public void Stop(float delay, Action callback = null)
		{
			// When nothing is playing, it reports at once.
			if (!IsPlaying)
			{
				if (callback != null)
				{
					callback();
				}
				return;
			}

			if (_fxs.Length <= 0)
			{
				if (callback != null)
				{
					callback();
				}
				return;
			}

			var stopCallback = CallbackHelper.CreateIncrementalCallback(_fxs.Length, () =>
			{
				IsPlaying = false;
				if (callback != null)
				{
					callback();
				}
			});

			foreach (var fx in _fxs)
			{
				//Callbacks could be delivered in the same frame (with null fxs for instance)
				if (fx == null)
				{
					stopCallback();
				}
				else
				{
					fx.Stop(delay, stopCallback);
				}
			}

			// IsPaused is cleared immediately, while IsPlaying is cleared only when every child
			// has reported its stop.
			IsPaused = false;
		}
	}
}
