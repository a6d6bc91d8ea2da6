/*
 * Tests for the performance library: the anomaly detector under Western Electric rules, the
 * windowed running statistics, and the analytics listener that reports frame time and heap for
 * each context. Each detector test first fills the window with a steady baseline, which gives the
 * rules a mean and a deviation to compare against. It then pushes the point that should, or should
 * not, trip them.
 */
using System;
using System.Collections.Generic;
using BridaFen.PerfLib;
using BridaFen.PerfLib.Profiling;
using UnityEngine;
using Xunit;

namespace Robocon.Tests
{
    public class PerfLibTests
    {
        // PerfLibController's frame-time detector: 30 frames a second over 10 seconds.
        const uint FRAME_WINDOW = 300;

        /// <summary>
        /// Pushes count values starting with a, so even indices get a and odd ones get b; the small
        /// gap between a and b gives the baseline a nonzero deviation.
        /// </summary>
        static void PushAlternating(AnomalyDetector detector, int count, float a, float b)
        {
            for (var i = 0; i < count; ++i)
            {
                detector.Push(i % 2 == 0 ? a : b);
            }
        }

        [Fact]
        public void FrameTimeDetector_ReportsASpikeButNotASteadyRun()
        {
            var detector = new AnomalyDetector(new WesternElectricRules(), FRAME_WINDOW);
            var reported = new List<float>();
            // Records the newest value in the stats each time an anomaly fires, so the test can
            // check which push caused it.
            detector.AnomalyDetected += d => reported.Add(d.Stats.Last);

            // 120 frames alternating around 16.7 ms, with a deviation of about 0.1, stay inside
            // every rule.
            PushAlternating(detector, 120, 16.6f, 16.8f);
            Assert.Equal(0, detector.AnomalyCount);

            // 100 ms lies hundreds of deviations above the mean, so exactly one anomaly is
            // reported, and it is this frame.
            detector.Push(100f);
            Assert.Equal(1, detector.AnomalyCount);
            Assert.Equal(new[] { 100f }, reported);
        }

        [Fact]
        public void FrameTimeDetector_ReportsNinePointsInARowOnOneSideOfTheMean()
        {
            // Western Electric rule 4: each point is only about half a deviation above the mean, so
            // no other rule fires, and only the ninth completes the run.
            var detector = new AnomalyDetector(new WesternElectricRules(), FRAME_WINDOW);
            // A baseline with a mean of 15 and a deviation of about 5.
            PushAlternating(detector, 100, 20f, 10f);

            for (var i = 0; i < 8; ++i)
            {
                detector.Push(17.5f);
            }
            Assert.Equal(0, detector.AnomalyCount);

            detector.Push(17.5f);
            Assert.Equal(1, detector.AnomalyCount);
        }

        [Fact]
        public void RunningStat_CoversOnlyTheWindowAfterItWrapsAndAfterReset()
        {
            var stats = new RunningStat(4);
            foreach (var value in new[] { 1f, 2f, 3f, 4f, 10f, 20f })
            {
                stats.Push(value);
            }
            // Window: 3, 4, 10, 20. Sample deviation: sqrt(182.75 / 3).
            Assert.Equal(9.25f, stats.Average, 4);
            Assert.Equal(Math.Sqrt(182.75 / 3), stats.StdDev, 4);
            var last = new List<float>();
            stats.GetLastNItems(3, last);
            Assert.Equal(new[] { 4f, 10f, 20f }, last);

            // After Reset only the new pushes count: 5 and 7 give a mean of 6 and a sample
            // deviation of sqrt((1 + 1) / 1).
            stats.Reset();
            stats.Push(5f);
            stats.Push(7f);
            Assert.Equal(6f, stats.Average, 4);
            Assert.Equal(Math.Sqrt(2), stats.StdDev, 4);
        }

        [Fact]
        public void AnalyticsListener_ReportsTheFrameTimeAndHeapOfTheFramesRunInAContext()
        {
            Engine.Reset();
            var perf = new GameObject("Perf").AddComponent<PerfLibController>();
            Recorder.StartRecorder("Robocon");
            var reports = new List<IDictionary<string, object>>();
            var listener = new AnalyticsListener(Recorder.CurrentState, perf, perf.FrameTimeDetector, perf.HeapDetector);
            listener.AnalyticsProduced += a => reports.Add((IDictionary<string, object>)a);
            try
            {
                Recorder.SwitchContext("Home");
                // Ten frames of 1/30 s; the heap is read on the first and then every 3 s, so once.
                Engine.RunFrames(10);
                Recorder.SwitchContext("Battle");

                var report = Assert.Single(reports);
                Assert.Equal("Home", report[AnalyticsListener.KEY_CONTEXT]);
                // Ten frames of 1/30 s give a mean of 33.33 ms once rounded to two places.
                Assert.Equal(Math.Round(1000.0 / 30, 2), (double)report[AnalyticsListener.KEY_FRAME_TIME_MEAN], 2);
                Assert.True(perf.HeapSize > 0);
                Assert.Equal(perf.HeapSize, report[AnalyticsListener.KEY_MEM_HEAP_SIZE]);
                // With a single heap reading, the mean is that reading divided by 1048576 and
                // rounded to two places.
                Assert.Equal(Math.Round(perf.HeapSize / 1048576f, 2), report[AnalyticsListener.KEY_HEAP_SIZE_MEAN]);
            }
            finally
            {
                // These steps run even when an assertion fails: the listener is detached, the
                // recorder stops, and the engine is reset for the next test.
                listener.Dispose();
                Recorder.StopRecorder();
                Engine.Reset();
            }
        }
    }
}
