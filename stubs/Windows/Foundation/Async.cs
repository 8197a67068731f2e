// Stand-in of the Windows Runtime (not on these machines): async operations and their awaiting, over Task.
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.Foundation
{
    public enum AsyncStatus { Started, Completed, Canceled, Error }

    public interface IAsyncInfo
    {
        AsyncStatus Status { get; }
    }

    public interface IAsyncAction : IAsyncInfo
    {
    }

    public interface IAsyncOperation<TResult> : IAsyncInfo
    {
        TResult GetResults();
    }

    internal class AsyncOperation<TResult> : IAsyncOperation<TResult>, IAsyncAction
    {
        internal readonly Task<TResult> Task;

        internal AsyncOperation(Task<TResult> task)
        {
            Task = task;
        }

        public AsyncStatus Status
        {
            get
            {
                if (Task.IsCanceled) return AsyncStatus.Canceled;
                if (Task.IsFaulted) return AsyncStatus.Error;
                return Task.IsCompleted ? AsyncStatus.Completed : AsyncStatus.Started;
            }
        }

        public TResult GetResults()
        {
            return Task.GetAwaiter().GetResult();
        }
    }

    internal static class AsyncInfoFactory
    {
        internal static IAsyncOperation<T> From<T>(Task<T> task)
        {
            return new AsyncOperation<T>(task);
        }

        internal static IAsyncOperation<T> From<T>(T value)
        {
            return new AsyncOperation<T>(global::System.Threading.Tasks.Task.FromResult(value));
        }

        internal static IAsyncAction Action(Task task)
        {
            return new AsyncOperation<bool>(Wrap(task));
        }

        internal static IAsyncAction Done()
        {
            return new AsyncOperation<bool>(global::System.Threading.Tasks.Task.FromResult(true));
        }

        private static async Task<bool> Wrap(Task task)
        {
            await task;
            return true;
        }
    }
}

namespace System
{
    public static partial class WindowsRuntimeSystemExtensions
    {
        public static Task<T> AsTask<T>(this IAsyncOperation<T> operation)
        {
            // This cast works only for operations made by AsyncInfoFactory; any other
            // implementation throws InvalidCastException here, where the runtime's AsTask accepts
            // any operation.
            return ((AsyncOperation<T>)operation).Task;
        }

        public static Task AsTask(this IAsyncAction action)
        {
            return ((AsyncOperation<bool>)action).Task;
        }

        public static TaskAwaiter<T> GetAwaiter<T>(this IAsyncOperation<T> operation)
        {
            return operation.AsTask().GetAwaiter();
        }

        public static TaskAwaiter GetAwaiter(this IAsyncAction action)
        {
            return action.AsTask().GetAwaiter();
        }
    }
}

namespace System.Runtime.InteropServices.WindowsRuntime
{
    public static partial class AsyncInfo
    {
        public static IAsyncOperation<T> Run<T>(Func<CancellationToken, Task<T>> taskProvider)
        {
            // The provider always gets CancellationToken.None, so its task cannot be cancelled
            // through the operation as with the runtime's AsyncInfo.Run.
            return AsyncInfoFactory.From(taskProvider(CancellationToken.None));
        }
    }
}
