/*
 * Plays effects for one battle participant and keeps every effect it started in a set, so pause,
 * unpause and teardown reach them all. Animation events from a child dispatcher arrive at the
 * AnimationEvent overload, which turns a prefab, an effect asset or a preset name into a played
 * effect. The public overloads fill in the default delay, timeout and preset, then funnel to the
 * asset overload and on to the one that plays an IFX. Setup stores the participant,
 * OnStartExecution fetches the body and factory and creates the set, and Teardown disposes what is
 * still tracked, so plays only work between those calls.
 */
using System;
using System.Collections.Generic;
using BridaFen.Robocon.App.Battle;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Battle.FX;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    public class FXComponent : MonoBattleParticipantComponentBase, IFXComponent
    {
        private IBattleParticipant _participant;
        private IBodyComponent _body;
        private IFXFactory _fxFactory;

        /// <summary>
        /// Default preset for name-based plays when no preset is passed in or carried by the
        /// animation event.
        /// </summary>
        public IFXPreset fxPreset;
        private HashSet<IFX> _fxs;

        private void Awake()
        {
            // Only a dispatcher found at Awake is subscribed; its PlayOneShotFired events reach
            // the AnimationEvent overload below.
            AnimationEventDispatcher eventDispatcher = GetComponentInChildren<AnimationEventDispatcher>();
            if (eventDispatcher != null)
            {
                eventDispatcher.PlayOneShotFired += PlayOneShot;
            }
        }

        public override void Setup(IBattleParticipant participant)
        {
            _participant = participant;
        }

        public override void Teardown()
        {
            // Disposes each effect still tracked; a completion that fires afterwards sees a null
            // set, which the check in the last overload tolerates.
            foreach (var fx in _fxs)
            {
                fx.Dispose();
            }
            _fxs.Clear();
            _fxs = null;
            _participant = null;
        }

        public override void OnStartExecution()
        {
            _body = _participant.GetComponent<IBodyComponent>();
            _fxFactory = _participant.Simulation.FXFactory;
            // A fresh set for each execution; every play overload ends up adding to it.
            _fxs = new HashSet<IFX>();
        }

        public override void OnPause()
        {
            foreach (var fx in _fxs)
            {
                fx.Pause();
            }
        }

        public override void OnUnPause()
        {
            foreach (var fx in _fxs)
            {
                fx.UnPause();
            }
        }

        public override void OnStopExecution()
        {
            _body = null;
            _fxFactory = null;
        }

        public void PlayOneShot(AnimationEvent animEvent)
        {
            // A GameObject reference is treated as a prefab: it is cloned, and any VFX, SFX and
            // camera-effect parts on it are set up and bundled into one FX.
            var go = animEvent.objectReferenceParameter as GameObject;
            if (go != null)
            {
                var fxGo = UnityEngine.Object.Instantiate(go);
                // The lookup falls back to the children of the new instance.
                var vfx = (fxGo.GetComponent(typeof(IVFX)) ?? fxGo.GetComponentInChildren(typeof(IVFX))) as IVFX;
                if (vfx != null)
                {
                    // Each part is placed at the body root and gets a callback that destroys the
                    // whole clone.
                    vfx.Setup(animEvent, _body.Root.position, _body.Root.rotation, _body, null, null, false,
                        () => { UnityEngine.Object.Destroy(fxGo); });
                }

                var sfx = (fxGo.GetComponent(typeof(ISFX)) ?? fxGo.GetComponentInChildren(typeof(ISFX))) as ISFX;
                if (sfx != null)
                {
                    sfx.Setup(null, animEvent, _body.CenterOfMass, _body,
                        () => { UnityEngine.Object.Destroy(fxGo); });
                }

                var cfx = (fxGo.GetComponent(typeof(ICameraFX)) ?? fxGo.GetComponentInChildren(typeof(ICameraFX))) as ICameraFX;
                if (cfx != null)
                {
                    cfx.Setup(animEvent, _body, Camera.main, () => { UnityEngine.Object.Destroy(fxGo); });
                }

                // The event's float parameter is the delay, and the clone is also destroyed once
                // the bundled effect completes.
                PlayOneShot(new FX(vfx, sfx, 0.0f, cfx), animEvent.floatParameter, animEvent, () =>
                {
                    UnityEngine.Object.Destroy(fxGo);
                });
            }
            else if (animEvent.objectReferenceParameter is IFXAsset)
            {
                PlayOneShot((IFXAsset)animEvent.objectReferenceParameter, animEvent.floatParameter, animEvent);
            }
            else
            {
                // Otherwise the string parameter names an effect in the event's preset, or in
                // fxPreset when the reference is not a preset.
                PlayOneShot((animEvent.objectReferenceParameter as IFXPreset) ?? fxPreset, animEvent.stringParameter,
                    animEvent.floatParameter,
                    animEvent);
            }
        }

        public IFX PlayOneShot(string fxName, object payload, Action callback = null)
        {
            return PlayOneShot(fxName, 0.0f, payload, callback);
        }

        public IFX PlayOneShot(string fxName, float delay, object payload, Action callback = null)
        {
            return PlayOneShot(fxPreset, fxName, delay, 0.0f, payload, callback);
        }

        public IFX PlayOneShot(string fxName, float delay, float timeout, object payload, Action callback = null)
        {
            return PlayOneShot(fxPreset, fxName, delay, timeout, payload, callback);
        }

        public IFX PlayOneShot(IFXPreset fxPreset, string fxName, object payload = null, Action callback = null)
        {
            return PlayOneShot(fxPreset, fxName, 0.0f, payload, callback);
        }

        public IFX PlayOneShot(IFXPreset fxPreset, string fxName, float delay, object payload = null,
            Action callback = null)
        {
            return PlayOneShot(fxPreset, fxName, delay, 0.0f, payload, callback);
        }

        public IFX PlayOneShot(IFXPreset fxPreset, string fxName, float delay, float timeout, object payload = null,
            Action callback = null)
        {
            // A missing preset still runs the callback and returns null, so callers waiting on
            // completion go on; the asset overload does the same for a missing body, factory or
            // asset, or a failed creation.
            if (fxPreset == null)
            {
                if (callback != null)
                    callback();
                return null;
            }

            var fxAsset = fxPreset?.GetFX(fxName);
            return PlayOneShot(fxAsset, delay, timeout, payload, callback);
        }

        public IFX PlayOneShot(IFXAsset fxAsset, float delay, object payload = null, Action callback = null)
        {
            return PlayOneShot(fxAsset, delay, 0.0f, payload, callback);
        }

        public IFX PlayOneShot(IFXAsset fxAsset, float delay, float timeout, object payload = null,
            Action callback = null)
        {
            if (_body == null || _fxFactory == null || fxAsset == null)
            {
                if (callback != null)
                    callback();
                return null;
            }

            var fx = _participant.Simulation.FXFactory.Create(fxAsset, payload, _body);
            if (fx == null)
            {
                if (callback != null)
                    callback();
                return null;
            }

            return PlayOneShot(fx, delay, timeout, payload, callback);
        }

        public IFX PlayOneShot(IFX fx, float delay, object payload = null, Action callback = null)
        {
            return PlayOneShot(fx, delay, 0.0f, payload, callback);
        }

        public IFX PlayOneShot(IFX fx, float delay, float timeout, object payload = null, Action callback = null)
        {
            // Tracked until completion so OnPause, OnUnPause and Teardown can reach it; the set
            // ignores a second add of the same instance.
            _fxs.Add(fx);
            fx.Play(delay, timeout, () =>
            {
                // Completion can arrive after Teardown has nulled the set.
                if (_fxs != null)
                    _fxs.Remove(fx);
                // By the time the caller's callback runs, the effect has already been disposed.
                fx.Dispose();
                if (callback != null)
                    callback();
            });
            return fx;
        }
    }
}
