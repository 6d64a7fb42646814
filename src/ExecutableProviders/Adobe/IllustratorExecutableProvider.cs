/*
 * Locates Illustrator through the shell open command registered under ClassesRoot for a given
 * version, then trims that command line down to the executable path.
 */
using Microsoft.Win32;

namespace Cyteno.Emaroo.ExecutableProviders.Adobe
{
    public class IllustratorExecutableProvider : RegistryBasedExecutableProvider
    {
        protected IllustratorExecutableProvider(RegistryView bitness, string id, string rawDisplayName, string versionNumberText)
            : base(RegistryHive.ClassesRoot,
                   bitness,
                   $@"Adobe.Illustrator.{versionNumberText}\shell\open\command",
                   null,
                   null,
                   rawDisplayName,
                   id,
                   FileFormatType.Mixed)
        { }

        /// <summary>
        /// Keeps only the text before the first double quote of the base result, which drops a
        /// quoted argument such as "%1" that follows the path. A result without any quote is
        /// returned unchanged.
        /// </summary>
        protected override string GetExecutablePath(string registryValue)
        {
            var executablePath = base.GetExecutablePath(registryValue);
            var indexOfQuote = executablePath.IndexOf('"');
            if (indexOfQuote != -1)
            {
                executablePath = executablePath.Substring(0, indexOfQuote);
            }
            return executablePath;
        }
    }
}
