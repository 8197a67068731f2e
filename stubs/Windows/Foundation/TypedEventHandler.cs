// Stand-in of the Windows Runtime (not on these machines): typed event handlers.
namespace Windows.Foundation
{
    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);
}
