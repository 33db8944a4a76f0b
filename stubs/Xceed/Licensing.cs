// Stand-in for the licensing of Xceed's zip library. A key may be set, but no key is ever
// accepted: nothing in this library grants a licence. Only the project's own tests may grant it,
// through the internal flag that ZipArchive checks.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("CallaVik.Tests")]

namespace Xceed.Compression
{
    public static class Licenser
    {
        public static string LicenseKey { get; set; }
    }
}

namespace Xceed.FileSystem
{
    public static class Licenser
    {
        public static string LicenseKey { get; set; }
    }
}

namespace Xceed.Zip
{
    public static class Licenser
    {
        public static string LicenseKey { get; set; }

        internal static bool Granted;
    }
}
