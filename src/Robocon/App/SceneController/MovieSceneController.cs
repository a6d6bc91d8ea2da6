/*
 * Plays a movie file through MediaPlayerCtrl behind a loading screen. When the movie ends, is
 * skipped or fails, it logs the elapsed time to analytics and calls the finish callback. Callers
 * register that callback with SubscribeOnFinish and start playback with Play(filename).
 */
using System.Collections;
using System.Diagnostics;
using System;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Scenes.Base;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.App.Common;
using BridaFen.Robocon.App.Audio;
using EasyMovieTexture;
using UnityEngine;


namespace BridaFen.Robocon.App.SceneController
{
    public class MovieSceneController : BaseSceneController<string> {
        [SerializeField]
        private MediaPlayerCtrl mediaPlayerCtrl;

        [SerializeField]
        private GameObject loadingScreen;

        private Action _onMovieFinish;
        private string _movieFileName;

        private Stopwatch _playTime;


        public override void Initialize() {
            this.loadingScreen.SetActive(true);
        }

        public void Play(string filename) {
            this._movieFileName = filename;
            this.Play();
        }

        private void Play() {
            // Timing starts before loading, so the logged time includes the wait for the player to
            // initialize and become ready.
            _playTime = Stopwatch.StartNew ();
            this.mediaPlayerCtrl.OnVideoError += this.HandleMovieError;
            this.mediaPlayerCtrl.OnEnd += this.TriggerFinishEvent;
            this.StartCoroutine(this.PlayRoutine(this._movieFileName));
        }

        public void Skip() {
            this.mediaPlayerCtrl.Stop();
            this.TriggerFinishEvent();
        }

        /// <summary>
        /// Polls once per frame, first until the player reports it is initialized, then after Load
        /// until it reaches READY. Only then is the loading screen hidden and playback started.
        /// </summary>
        private IEnumerator PlayRoutine(string fileName) {
            while (!this.mediaPlayerCtrl.m_bInit) {
                yield return null;
            }
            this.mediaPlayerCtrl.Load(fileName);
            while (this.mediaPlayerCtrl.GetCurrentState() != MediaPlayerCtrl.MEDIAPLAYER_STATE.READY) {
                yield return null;
            }
            this.loadingScreen.SetActive(false);
            this.mediaPlayerCtrl.Play();
        }



        /// <summary>
        /// A playback error ends the movie the same way as reaching its end, so the caller
        /// continues either way.
        /// </summary>
        private void HandleMovieError(MediaPlayerCtrl.MEDIAPLAYER_ERROR errorCode, MediaPlayerCtrl.MEDIAPLAYER_ERROR errorCodeExtra) {
            TriggerFinishEvent();
        }

        public void SubscribeOnFinish(Action onFinish) {
            // Replaces any earlier callback, so only the latest one is called.
            this._onMovieFinish = onFinish;
        }

        private void TriggerFinishEvent() {
            _playTime.Stop ();
            var time = _playTime.ElapsedMilliseconds;
            Singleton<AnalyticsService>.instance.GenerateMovieEvent (_movieFileName, time);


            if(_onMovieFinish != null) {
                _onMovieFinish();
            }
        }
        public override DataExpectations ExpectData{ get { return DataExpectations.Optional; }}
    }
}
