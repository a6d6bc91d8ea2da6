/*
 * Creates named thread contexts, registers each one with the runner, and hooks its Disposed event
 * so that disposing the context unregisters it from that same runner.
 */
namespace BridaFen.Concurrency.Thread {
    public class ThreadConcurrencyContextFactory : IConcurrencyContextFactory
    {
        private readonly ThreadConcurrencyRunner _runner;

        public ThreadConcurrencyContextFactory(ThreadConcurrencyRunner runner)
        {
            _runner = runner;
        }

        public IConcurrencyContext Create(string name)
        {
            var context = new Internal.ThreadConcurrencyContext(name);
            _runner.RegisterContext(context);
            context.Disposed += () => _runner.UnregisterContext(context);
            return context;
        }
    }
}
