/*
 * Base for participant components that live on Unity objects. Each subclass must write Setup and
 * Teardown, while the remaining lifecycle hooks default to doing nothing.
 */
using System;
using BridaFen.Robocon.Domain.Battle;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    public abstract class MonoBattleParticipantComponentBase : MonoBehaviour, IBattleParticipantComponent
    {
        public virtual int Priority => 0;

        public abstract void Setup(IBattleParticipant participant);
        public abstract void Teardown();

        public virtual void OnStartExecution()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnUnPause()
        {
        }

        public virtual void OnTurnBegan()
        {
        }

        public virtual void OnTurnEnded()
        {
        }

        /// <summary>
        /// By default, death handling completes at once because the callback is invoked right away.
        /// </summary>
        public virtual void OnDeath(Action callback)
        {
            if (callback != null)
                callback();
        }

        public virtual void OnStopExecution()
        {
        }
    }
}
