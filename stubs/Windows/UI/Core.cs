// Stand-in of the Windows Runtime (not on these machines): the UI thread, one dispatcher thread with a
// SynchronizationContext; work posted to it runs in order on that thread.
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.UI.Core
{
    public delegate void DispatchedHandler();

    public enum CoreDispatcherPriority { Low = -1, Normal = 0, High = 1 }

    public partial class CoreDispatcher
    {
        private static readonly Lazy<CoreDispatcher> main = new Lazy<CoreDispatcher>(() => new CoreDispatcher());

        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

        private readonly Thread thread;

        private CoreDispatcher()
        {
            thread = new Thread(Loop) { IsBackground = true, Name = "UI thread" };
            thread.Start();
        }

        /// <summary>The one UI thread of this process.</summary>
        public static CoreDispatcher Main
        {
            get { return main.Value; }
        }

        public bool HasThreadAccess
        {
            get { return Thread.CurrentThread == thread; }
        }

        /// <summary>
        /// The priority is ignored, and every callback joins one first-in, first-out queue; Windows
        /// runs higher-priority work first.
        /// </summary>
        public IAsyncAction RunAsync(CoreDispatcherPriority priority, DispatchedHandler agileCallback)
        {
            var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            queue.Add(() =>
            {
                try
                {
                    agileCallback();
                    done.SetResult(true);
                }
                catch (Exception ex)
                {
                    done.SetException(ex);
                }
            });
            return AsyncInfoFactory.Action(done.Task);
        }

        internal void Post(Action action)
        {
            queue.Add(action);
        }

        private void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext(this));
            foreach (var action in queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    // As on the phone, an exception no code caught goes to the app's UnhandledException.
                    var app = Windows.UI.Xaml.Application.Current;
                    if (app == null || !app.RaiseUnhandledException(ex))
                    {
                        Console.Error.WriteLine("[ui thread] unhandled: " + ex);
                    }
                }
            }
        }

        private class DispatcherSynchronizationContext : SynchronizationContext
        {
            private readonly CoreDispatcher dispatcher;

            public DispatcherSynchronizationContext(CoreDispatcher dispatcher)
            {
                this.dispatcher = dispatcher;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                dispatcher.Post(() => d(state));
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                if (dispatcher.HasThreadAccess)
                {
                    d(state);
                    return;
                }
                dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => d(state)).AsTask().Wait();
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }
    }
}
