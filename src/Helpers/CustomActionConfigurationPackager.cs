using System;
using System.IO;
using Cyteno.Emaroo.Configuration;
using Cyteno.Emaroo.SevenZip;

namespace Cyteno.Emaroo.Helpers
{
    /// <summary>
    /// Turns a custom action into one line of text for the clipboard and back: its compact binary
    /// form, LZMA-compressed and Base64-encoded between a recognisable prefix and suffix, e.g.
    /// "[CustomAction]XQAAgAA...[/CustomAction]".
    /// </summary>
    public static class CustomActionConfigurationPackager
    {
        private const string _Prefix = "[CustomAction]";
        private const string _Suffix = "[/CustomAction]";

        public static string Package(CustomActionConfiguration customAction)
        {
            byte[] bytes;
            using (var stream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(stream))
                {
                    customAction.WriteTo(writer);
                }
                bytes = stream.ToArray();
            }
            return _Prefix + Convert.ToBase64String(SevenZipHelper.Compress(bytes)) + _Suffix;
        }

        public static bool IsPackage(string text)
        {
            return text != null
                && text.Length >= _Prefix.Length + _Suffix.Length
                && text.StartsWith(_Prefix, StringComparison.Ordinal)
                && text.EndsWith(_Suffix, StringComparison.Ordinal);
        }

        /// <summary>
        /// Null for text that is no package; a damaged package throws.
        /// </summary>
        public static CustomActionConfiguration Unpackage(string text)
        {
            if (!IsPackage(text))
            {
                return null;
            }
            var base64 = text.Substring(_Prefix.Length, text.Length - _Prefix.Length - _Suffix.Length);
            var bytes = SevenZipHelper.Decompress(Convert.FromBase64String(base64));
            using (var reader = new BinaryReader(new MemoryStream(bytes)))
            {
                return CustomActionConfiguration.From(reader);
            }
        }
    }
}
