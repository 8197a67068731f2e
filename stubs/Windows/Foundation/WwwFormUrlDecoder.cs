// Stand-in of the Windows Runtime (not on these machines): parsing a URL query into its name/value pairs.
using System;
using System.Collections.Generic;

namespace Windows.Foundation
{
    public interface IWwwFormUrlDecoderEntry
    {
        string Name { get; }

        string Value { get; }
    }

    public sealed partial class WwwFormUrlDecoder : List<IWwwFormUrlDecoderEntry>
    {
        public WwwFormUrlDecoder(string query)
        {
            foreach (var pair in query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = pair.Split(new[] { '=' }, 2);
                Add(new Entry(Decode(parts[0]), parts.Length > 1 ? Decode(parts[1]) : ""));
            }
        }

        private static string Decode(string text)
        {
            return Uri.UnescapeDataString(text.Replace('+', ' '));
        }

        private sealed class Entry : IWwwFormUrlDecoderEntry
        {
            public Entry(string name, string value)
            {
                Name = name;
                Value = value;
            }

            public string Name { get; private set; }

            public string Value { get; private set; }
        }
    }
}
