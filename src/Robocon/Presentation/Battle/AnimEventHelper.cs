/*
 * Lets callers wait for named animation events, with an optional timeout. Callers register a name
 * and a callback with WaitForEvent, while AnimEvent only queues fired event names; the child
 * AnimationEventDispatcher triggers AnimEvent when one is found. Update adds frame time to every
 * waiter. LateUpdate first runs ProcessEventQueue, then ProcessWaitingEvents, which calls
 * timed-out waiters with false and drops them. On destroy, every waiter still pending gets false.
 */
using System;
using System.Collections.Generic;
using BridaFen.DiagnosticModule;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    public partial class AnimEventHelper: MonoBehaviour, IInspectable
    {
        /// <summary>
        /// One pending wait: the event name, its timeout in seconds (0 or less means it never
        /// expires) and the time waited so far, which Update advances.
        /// </summary>
        private class AwaitedEvent
        {
            public readonly string eventName;

            public readonly float timeout;

            public readonly Action<bool> action;

            public float awaitedTime;

            public AwaitedEvent(string eventName, float timeout, Action<bool> action)
            {
                this.eventName = eventName;
                this.timeout = timeout;
                this.action = action;
                awaitedTime = 0;
            }
            public override string ToString()
            {
                return string.Format("[{0}] awaitedTime: {1}, timeout: {2}", eventName, awaitedTime, timeout);
            }
        }

        [SerializeField]
        private bool _verbose;

        /// <summary>
        /// Pending waits in registration order; set to null in OnDestroy once its waiters have been
        /// told false.
        /// </summary>
        private List<AwaitedEvent> awaitedEvents = new List<AwaitedEvent>(20);

        private Queue<string> _eventQueue = new Queue<string>();
        /// <summary>
        /// Indices of timed-out waits, cleared and refilled on each ProcessWaitingEvents call,
        /// always in ascending order.
        /// </summary>
        private List<int> _expiredEvents = new List<int>(20);

        void Awake()
        {
            var animEventDispatcher = this.GetComponentInChildren<AnimationEventDispatcher>();
            if (animEventDispatcher != null)
            {
                animEventDispatcher.AnimEventFired += AnimEvent;
            }
        }
        
        void OnDestroy()
        {
            if (awaitedEvents == null)
            {
                return;
            }

            // The list is detached before callbacks run, so a repeated OnDestroy returns at the
            // null check and each waiter is told false only once.
            List<AwaitedEvent> tmp = awaitedEvents;
            awaitedEvents = null;

            foreach (var awaitedEvent in tmp)
            {
                awaitedEvent.action?.Invoke(false);
            }
        }
        /// <summary>
        /// 特定のアニメーション終了時に発火するイベントをイベント文字列でコールバック指定する
        /// </summary>
        /// <param name="eventName">アニメイベント名</param>
        /// <param name="action">コールバック</param>
        public void WaitForEvent(string eventName, Action<bool> action)
        {
            // A timeout of 0 means ProcessWaitingEvents never expires this wait.
            awaitedEvents.Add(new AwaitedEvent(eventName, 0, action));
        }

        public void WaitForEvent(string eventName, float timeout, Action<bool> action)
        {
            awaitedEvents.Add(new AwaitedEvent(eventName, timeout, action));
        }


        // イベントをイベントキューに積むだけ
        public void AnimEvent(string eventName)
        {
            _eventQueue.Enqueue(eventName);
        }

        /// <summary>
        /// イベント発火までの経過時間を加算する
        /// </summary>
        void Update()
        {
            for (int i = 0; i < awaitedEvents.Count; i++)
            {
                awaitedEvents[i].awaitedTime += Time.deltaTime;
            }
        }


        void LateUpdate()
        {
            ProcessEventQueue();

            ProcessWaitingEvents();
        }

        /// <summary>
        /// タイムアウトしたイベントのコールバックを呼ぶ処理
        /// </summary>
        private void ProcessWaitingEvents()
        {
            _expiredEvents.Clear();

            // タイムアウトのチェック処理
            for (int i = 0; i < awaitedEvents.Count; i++)
            {
                var evt = awaitedEvents[i];

                // A wait expires only when its timeout is positive and strictly exceeded: with
                // timeout 0.5 and 30 ms frames, awaitedTime 0.48 still waits, while 0.51 expires.
                if (evt.timeout <= 0 || evt.awaitedTime <= evt.timeout)
                {
                    continue;
                }

                _expiredEvents.Add(i);
            }
            
            if(_expiredEvents.Count<=0)
            {
                return;
            }

            // 後ろから消さないと配列長も内容も変わってしまう
            for (int i = _expiredEvents.Count - 1; i >= 0; i--)
            {
                int expiredEvent = _expiredEvents[i];
                var evt = awaitedEvents[expiredEvent];
                
                evt.action?.Invoke(false);

                awaitedEvents.RemoveAt(expiredEvent);
            }
        }
    }
}
