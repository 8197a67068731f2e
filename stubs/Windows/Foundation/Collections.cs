// Stand-in of the Windows Runtime (not on these machines): property sets.
using System.Collections.Generic;

namespace Windows.Foundation.Collections
{
    public interface IPropertySet : IDictionary<string, object>
    {
    }

    public sealed partial class ValueSet : Dictionary<string, object>, IPropertySet
    {
    }
}
