// Stand-in of the Windows Runtime (not on these machines): the installed package, as its manifest
// (Package.appxmanifest beside the program) describes it.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Windows.ApplicationModel
{
    public struct PackageVersion
    {
        public ushort Major;

        public ushort Minor;

        public ushort Build;

        public ushort Revision;
    }

    public sealed partial class PackageId
    {
        public PackageVersion Version { get; internal set; }
    }

    public sealed partial class Package
    {
        /// <summary>
        /// Built once, on first use of Current, from the manifest file beside the program; the
        /// runtime reads the installed package's identity instead, and here a missing or unreadable
        /// file makes Current throw.
        /// </summary>
        private static readonly Lazy<Package> current = new Lazy<Package>(() => new Package());

        private Package()
        {
            var manifest = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Package.appxmanifest"));
            var version = global::System.Version.Parse((string)manifest.Descendants().First(e => e.Name.LocalName == "Identity").Attribute("Version"));
            Id = new PackageId { Version = new PackageVersion { Major = (ushort)version.Major, Minor = (ushort)version.Minor, Build = (ushort)version.Build, Revision = (ushort)version.Revision } };
            DisplayName = manifest.Descendants().First(e => e.Name.LocalName == "DisplayName").Value;
        }

        public static Package Current
        {
            get { return current.Value; }
        }

        public PackageId Id { get; private set; }

        public string DisplayName { get; private set; }
    }
}
