// Stand-in of the Windows Runtime (not on these machines): the store. This app is not in a store here.
using System;

namespace Windows.ApplicationModel.Store
{
    public static partial class CurrentApp
    {
        public static Guid AppId
        {
            get { return Guid.Empty; }
        }
    }
}
