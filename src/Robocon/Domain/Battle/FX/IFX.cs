/*
 * Effect that can be played, paused and stopped. Play, UnPause and Stop each have overloads that
 * add a delay, and Play also has one with a timeout. Each of them takes an optional callback;
 * Pause alone takes none.
 */
using System;

namespace BridaFen.Robocon.Domain.Battle.FX
{
    public interface IFX : IDisposable
    {

        bool IsPlaying { get; }

        bool IsPaused { get; }

        void Play(Action callback = null);

        void Play(float delay, Action callback = null);

        void Play(float delay, float timeout, Action callback = null);

        void Pause();

        void UnPause(Action callback = null);

        void UnPause(float delay, Action callback = null);

        void Stop(Action callback = null);

        void Stop(float delay, Action callback = null);
    }
}
