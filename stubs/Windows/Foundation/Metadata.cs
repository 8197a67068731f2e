// Stand-in of the Windows Runtime (not on these machines): which API types the host offers.
using System;

namespace Windows.Foundation.Metadata
{
    public static partial class ApiInformation
    {
        public static bool IsTypePresent(string typeName)
        {
            return typeof(ApiInformation).Assembly.GetType(typeName) != null;
        }
    }
}
