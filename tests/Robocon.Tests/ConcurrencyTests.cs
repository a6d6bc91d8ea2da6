/*
 * Checks that a thread-backed concurrency context runs queued coroutines on a thread other than
 * the test's, and that a coroutine which throws reaches its own callback without stopping another
 * coroutine queued after it.
 */
using System;
using System.Collections;
using System.Threading;
using BridaFen.Concurrency.Thread;
using Xunit;

namespace Robocon.Tests
{
    public class ConcurrencyTests
    {
        /// <summary>
        /// Yields once after each call to step, so a coroutine built from it needs count
        /// resumptions to finish; with a count of 0 it ends on the first resumption.
        /// </summary>
        static IEnumerator Steps(int count, Action step)
        {
            for (var i = 0; i < count; ++i)
            {
                step();
                yield return null;
            }
        }

        /// <summary>
        /// The first resumption yields and the second throws, so the failure happens while the
        /// runner is already driving both coroutines.
        /// </summary>
        static IEnumerator Failing()
        {
            yield return null;
            throw new InvalidOperationException("boom");
        }

        [Fact]
        public void Runner_RunsQueuedCoroutinesOnItsThread_AndOneFailureDoesNotStopOthers()
        {
            using (var context = new ThreadConcurrencyContextFactory(new ThreadConcurrencyRunner()).Create("test"))
            {
                var testThread = Thread.CurrentThread;
                Thread lastStepThread = null;
                Exception failure = null;
                var failed = new ManualResetEventSlim();
                var done = new ManualResetEventSlim();

                context.StartCoroutine(Failing(), e => { failure = e; failed.Set(); });
                context.StartCoroutine(Steps(5, () => lastStepThread = Thread.CurrentThread), e => done.Set());

                Assert.True(failed.Wait(5000));
                Assert.True(done.Wait(5000));
                Assert.Equal("boom", failure.Message);
                Assert.NotNull(lastStepThread);
                Assert.NotSame(testThread, lastStepThread);
            }
        }
    }
}
