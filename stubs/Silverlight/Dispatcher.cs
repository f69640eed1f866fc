// Plain stand-in for the Silverlight 4 runtime: the UI thread's queue, pumped by the host.
using System.Collections.Concurrent;
using System.Threading;

namespace System.Windows.Threading
{
    public sealed class Dispatcher
    {
        private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        private int _pendingOperations;

        public void BeginInvoke(Action a)
        {
            _queue.Add(a);
        }

        internal void OperationStarted() => Interlocked.Increment(ref _pendingOperations);

        internal void OperationCompleted() => Interlocked.Decrement(ref _pendingOperations);

        /// <summary>
        /// Runs the queued callbacks on the calling thread until the queue is empty and no
        /// asynchronous operation started through the dispatcher's context is outstanding.
        /// Returns false when the timeout passes first.
        /// </summary>
        public bool Pump(TimeSpan timeout)
        {
            DateTime end = DateTime.UtcNow + timeout;
            while (true)
            {
                if (_queue.TryTake(out Action callback, 10))
                    Run(callback);
                else if (Volatile.Read(ref _pendingOperations) == 0 && _queue.Count == 0)
                    return true;
                else if (DateTime.UtcNow > end)
                    return false;
            }
        }

        private static void Run(Action callback)
        {
            try
            {
                callback();
            }
            catch (Exception ex)
            {
                // As in Silverlight: the application sees it first, and it is thrown on unless handled.
                var args = new ApplicationUnhandledExceptionEventArgs(ex, false);
                Application.Current?.RaiseUnhandledException(args);
                if (!args.Handled)
                    throw;
            }
        }
    }

    /// <summary>Posts to the dispatcher, and counts the operations that will post to it.</summary>
    public sealed class DispatcherSynchronizationContext : SynchronizationContext
    {
        private readonly Dispatcher _dispatcher;

        public DispatcherSynchronizationContext(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public override void Post(SendOrPostCallback d, object state) => _dispatcher.BeginInvoke(() => d(state));

        public override void OperationStarted() => _dispatcher.OperationStarted();

        public override void OperationCompleted() => _dispatcher.OperationCompleted();

        public override SynchronizationContext CreateCopy() => this;
    }
}
