// Stand-in of the Windows Runtime (not on these machines): the app's language override, kept as set.
namespace Windows.Globalization
{
    public static partial class ApplicationLanguages
    {
        public static string PrimaryLanguageOverride { get; set; } = "";
    }
}
