// Plain stand-in for the Silverlight 4 runtime: the UI thread's queue.
using System.Collections.Concurrent;

namespace System.Windows.Threading
{
    public sealed class Dispatcher
    {
        private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();

        public void BeginInvoke(Action a)
        {
            _queue.Add(a);
        }
    }
}
