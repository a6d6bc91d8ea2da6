/*
 * Shows queued flyoff effects for a participant one at a time, spaced by a cooldown. Other
 * components call QueueFlyoff, and Update dequeues the oldest entry once more than the cooldown
 * has passed since the last one. Each entry is played from the preset given to SetFXPreset, using
 * the body and factory fetched in OnStartExecution.
 */
using System.Collections.Generic;
using UnityEngine;
using BridaFen.Robocon.App.Battle;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Battle.FX;

namespace BridaFen.Robocon.Presentation.Battle
{
    public class FlyoffQueueComponent : MonoBattleParticipantComponentBase
    {
        private IBattleParticipant _participant;
        private IBodyComponent _body;
        private IFXFactory _fxFactory;

        private IFXPreset _fxPreset;

        public void SetFXPreset(IFXPreset preset)
        {
            _fxPreset = preset;
        }

        /// <summary>
        /// Seconds between flyoffs. With three entries queued at the start, _lastFlyoff is 0, so
        /// the first plays on the first frame where _time passes 0.5, and each following entry
        /// plays more than 0.5 seconds after the previous one.
        /// </summary>
        private float _cooldown = 0.5f;

        private float _time;
        private readonly Queue<FlyoffInfo> _flyoffQueue = new Queue<FlyoffInfo>();
        private float _lastFlyoff;
        private IFX _fx;

        public override void Setup(IBattleParticipant participant)
        {
            _participant = participant;
        }

        public override void Teardown()
        {
            _participant = null;
            if (_fx != null)
                _fx.Dispose();
            _fx = null;
        }

        public override void OnStartExecution()
        {
            _time = 0.0f;
            _body = _participant.GetComponent<IBodyComponent>();
            _fxFactory = _participant.Simulation.FXFactory;
        }

        private void Update()
        {
            _time += Time.deltaTime;
            
            // At most one entry is taken per frame.
            if (_time - _lastFlyoff > _cooldown && _flyoffQueue.Count > 0)
            {
                var flyoffInfo = _flyoffQueue.Dequeue();
                try
                {
                    Flyoff(flyoffInfo.fxName, flyoffInfo.payload);
                }
                finally
                {
                    
                }
                // The cooldown restarts even when Flyoff returned early without playing anything.
                _lastFlyoff = _time;
            }
        }

        public void QueueFlyoff(string fxName, object payload = null)
        {
            _flyoffQueue.Enqueue(new FlyoffInfo()
            {
                fxName = fxName,
                payload = payload
            });
        }

        private void Flyoff(string fxName, object payload = null)
        {
            // Without a preset, body, factory, asset or created effect, the entry is dropped
            // without notice.
            if (_fxPreset == null)
            {
                return;
            }

            var fxAsset = _fxPreset.GetFX(fxName);
            if (_body == null || _fxFactory == null || fxAsset == null)
            {
                return;
            }

            var fx = _fxFactory.Create(fxAsset, payload, _body);
            if (fx == null)
            {
                return;
            }

            // Only the latest played effect is kept, and only that one is disposed on Teardown.
            _fx = fx;
            fx.Play(0.0f, 0.0f, () =>
            {
                _fx = null;
                fx.Dispose();
            });
        }

        private class FlyoffInfo
        {
            public string fxName;
            public object payload;
        }
    }
}
