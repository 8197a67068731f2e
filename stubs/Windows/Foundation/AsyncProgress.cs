// Stand-in of the Windows Runtime (not on these machines): awaiting an async operation with progress.
using System.Runtime.CompilerServices;
using Windows.Foundation;

namespace System
{
    public static partial class WindowsRuntimeProgressExtensions
    {
        public static TaskAwaiter<TResult> GetAwaiter<TResult, TProgress>(this IAsyncOperationWithProgress<TResult, TProgress> source)
        {
            return source.AsTask().GetAwaiter();
        }
    }
}
