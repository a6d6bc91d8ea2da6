/*
 * Turns low-memory notifications into throttled memory reports and a warning event. Start
 * registers with an Android Java helper. DidReceiveMemoryWarning and OnTrimMemory take a string
 * argument, are not called from this class, and share CanProceed, which lets through at most one
 * notification per minWarningInterval. When a notification passes, a snapshot of process, managed
 * and engine memory goes to AnalyticsProduced subscribers, if any, and then
 * OnDidReceiveMemoryWarning is raised.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using BridaFen.Common.Singleton;

namespace BridaFen.NativeMemoryStat
{
    public class MemoryMonitor : Singleton<MemoryMonitor>
    {
        public event Action OnDidReceiveMemoryWarning
        {
            add { _OnDidReceiveMemoryWarning += value; }
            remove { _OnDidReceiveMemoryWarning -= value; }
        }

        public event Action<object> AnalyticsProduced
        {
            add { _AnalyticsProduced += value; }
            remove { _AnalyticsProduced -= value; }
        }

        public float minWarningInterval = 30.0f;

        int currentWarningCount = 0;

        float nextWarningAvailableTime = 0;

        void Start()
        {
            name = "_MemoryMonitor_";

            // this sets the java method to call when receives a memory warning notification.
            AndroidJavaClass jc = new AndroidJavaClass("com.bridafen.west.beer.memtrack.MemoryUtil");
            jc.CallStatic("setReceiveMemoryWarning");
        }

        bool CanProceed()
        {
            float timeNow = Time.unscaledTime;

            if (timeNow < nextWarningAvailableTime)
                return false;

            // With an interval of 30, a call at 10 s passes and sets the next slot to 40 s; a call
            // at 25 s is refused and one at 40 s passes. A negative interval counts as 0, so every
            // call passes. Unscaled time keeps pausing and the time scale from affecting this.
            nextWarningAvailableTime = timeNow + Mathf.Max(0, minWarningInterval);

            return true;
        }

        void DidReceiveMemoryWarning(string args)
        {
            // Counted before throttling, so the reported count includes suppressed warnings; trim
            // notifications are not counted.
            currentWarningCount++;

            if (!CanProceed())
                return;

            if (_AnalyticsProduced != null)
            {
                // Keys are looked up without regard to case.
                Dictionary<string, object> _analytics = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

                TriggerAnalytics(_analytics);
            }

            if (_OnDidReceiveMemoryWarning != null)
                _OnDidReceiveMemoryWarning();
        }
        void OnTrimMemory(string level)
        {
            if (!CanProceed())
                return;

            if (_AnalyticsProduced != null)
            {
                Dictionary<string, object> _analytics = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                _analytics["trim_level"] = level;

                TriggerAnalytics(_analytics);
            }

            if (_OnDidReceiveMemoryWarning != null)
                _OnDidReceiveMemoryWarning();
        }

        void TriggerAnalytics(Dictionary<string, object> _analytics)
        {
            _analytics["currentWarningCount"] = currentWarningCount;
            _analytics["gccount"] = System.GC.CollectionCount(0);

            _analytics["mem_proc_total"] = SystemInfo.systemMemorySize;
            _analytics["mem_proc_used"] = NativeMemoryStat.GetMemoryUsage();

            _analytics["mem_mono_used"] = Profiler.GetMonoUsedSize();
            _analytics["mem_mono_total"] = Profiler.GetMonoHeapSize();
            _analytics["mem_unity_used"] = Profiler.GetTotalAllocatedMemory();
            _analytics["mem_unity_total"] = Profiler.GetTotalReservedMemory();

            _AnalyticsProduced(_analytics);
        }

        private event Action _OnDidReceiveMemoryWarning;

        private event Action<object> _AnalyticsProduced;
    }
}
