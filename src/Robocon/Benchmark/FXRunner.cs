using System.Collections.Generic;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.App.Battle;
using BridaFen.Robocon.App.Common;
using BridaFen.Robocon.Domain.Battle.FX;
using UnityEngine;

namespace BridaFen.Robocon.Benchmark
{
    /// <summary>
    /// Plays the effects of the benchmark scene on demand, each at this object's position, so
    /// their cost can be measured; Clear stops and releases every effect it started.
    /// </summary>
    public class FXRunner : MonoBehaviour
    {
        [SerializeField] private FXFactory _fxFactory;
        [SerializeField] private List<FXAsset> _fxs;

        private readonly List<IFX> _playing = new List<IFX>();

        public IList<FXAsset> FXs
        {
            get { return _fxs; }
        }

        /// <summary>
        /// Each effect is registered with one instance per prefab; the pools grow as more play.
        /// </summary>
        private void Start()
        {
            foreach (var fx in _fxs)
            {
                _fxFactory.Add(fx);
            }
            _fxFactory.Setup(Singleton<InstanceService>.instance.AudioManager);
        }

        public void PlayFX(int index)
        {
            var fx = _fxFactory.Create(_fxs[index], transform.position, transform.rotation);
            if (fx == null)
            {
                return;
            }

            _playing.Add(fx);
            fx.Play();
        }

        public void Clear()
        {
            foreach (var fx in _playing)
            {
                fx.Stop();
                fx.Dispose();
            }
            _playing.Clear();
        }
    }
}
