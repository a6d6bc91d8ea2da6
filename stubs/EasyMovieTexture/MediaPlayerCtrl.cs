// Stand-in for the EasyMovieTexture movie player: nothing is decoded or shown; a loaded movie is
// ready at once, and once played it ends after a few frames.
using UnityEngine;

namespace EasyMovieTexture
{
    /// <summary>
    /// The movie player component. It is ready (m_bInit) from Start; Load makes a movie READY,
    /// Play runs it for PlayFrames frames and then raises OnEnd.
    /// </summary>
    public class MediaPlayerCtrl : MonoBehaviour
    {
        public enum MEDIAPLAYER_STATE
        {
            NOT_READY,
            READY,
            END,
            PLAYING,
            STOPPED
        }

        /// <summary>
        /// Nothing fails here, so no error is ever raised.
        /// </summary>
        public enum MEDIAPLAYER_ERROR
        {
        }

        public delegate void VideoEnd();

        public delegate void VideoError(MEDIAPLAYER_ERROR errorCode, MEDIAPLAYER_ERROR errorCodeExtra);

        /// <summary>
        /// How many frames a played movie lasts.
        /// </summary>
        public const int PlayFrames = 3;

        public bool m_bInit;

        public VideoEnd OnEnd;

        public VideoError OnVideoError;

        private MEDIAPLAYER_STATE _state = MEDIAPLAYER_STATE.NOT_READY;

        private int _framesLeft;

        private void Start()
        {
            m_bInit = true;
        }

        public void Load(string fileName)
        {
            Debug.Log("MediaPlayerCtrl: load " + fileName);
            _state = MEDIAPLAYER_STATE.READY;
        }

        public void Play()
        {
            _framesLeft = PlayFrames;
            _state = MEDIAPLAYER_STATE.PLAYING;
        }

        public void Stop()
        {
            _state = MEDIAPLAYER_STATE.STOPPED;
        }

        public MEDIAPLAYER_STATE GetCurrentState()
        {
            return _state;
        }

        private void Update()
        {
            if (_state != MEDIAPLAYER_STATE.PLAYING)
            {
                return;
            }

            _framesLeft--;
            if (_framesLeft > 0)
            {
                return;
            }

            _state = MEDIAPLAYER_STATE.END;
            if (OnEnd != null)
            {
                OnEnd();
            }
        }
    }
}
