// Stand-in of the Windows Runtime (not on these machines): incremental loading contract of list controls.
using Windows.Foundation;

namespace Windows.UI.Xaml.Data
{
    public struct LoadMoreItemsResult
    {
        public uint Count;
    }

    public interface ISupportIncrementalLoading
    {
        bool HasMoreItems { get; }

        IAsyncOperation<LoadMoreItemsResult> LoadMoreItemsAsync(uint count);
    }
}
