// Stand-in of the Windows Runtime (not on these machines): work items on the thread pool.
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.System.Threading
{
    public delegate void WorkItemHandler(IAsyncAction operation);

    public static partial class ThreadPool
    {
        public static IAsyncAction RunAsync(WorkItemHandler handler)
        {
            var started = new TaskCompletionSource<IAsyncAction>();
            var action = AsyncInfoFactory.Action(started.Task.ContinueWith(t => handler(t.Result), TaskScheduler.Default));
            started.SetResult(action);
            return action;
        }
    }
}
