using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;
using Cyteno.Emaroo.Helpers;

namespace Cyteno.Emaroo.MruProviders.Misc
{
    /// <summary>
    /// Reads the recent documents and folders Typora keeps in %APPDATA%\Typora\history.data: a JSON
    /// object stored as the hexadecimal digits of its UTF-8 bytes, whose arrays "recentDocument"
    /// and "recentFolder" hold objects with a "path", each most recent first. Documents come first.
    /// </summary>
    [Export(typeof(IMruProvider))]
    public class TyporaMruProvider : MruProvider
    {
        private readonly string _historyFileName;

        public TyporaMruProvider()
            : base(ProductId.Typora, true)
        {
            _historyFileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Typora", "history.data");
        }

        public override MruItemKind ItemKind => MruItemKind.Mixed;

        protected override MruItemViewModel[] DoCollectMruItems()
        {
            var resultItems = new List<MruItemViewModel>();
            // Without a history file Typora has not opened anything yet.
            if (!File.Exists(_historyFileName))
            {
                return resultItems.ToArray();
            }

            string jsonText = DecodeHistory(File.ReadAllText(_historyFileName).Trim());
            var history = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(jsonText);
            if (history == null)
            {
                return resultItems.ToArray();
            }

            resultItems.AddRange(GetPaths(history, "recentDocument").Select(path => CreateMruItem(path, MruItemKind.File)));
            resultItems.AddRange(GetPaths(history, "recentFolder").Select(path => CreateMruItem(path, MruItemKind.Directory)));
            return resultItems.ToArray();
        }

        /// <summary>
        /// The hexadecimal form is turned back into text; a file holding plain JSON is taken as it is.
        /// </summary>
        private static string DecodeHistory(string text)
        {
            if (text.Length % 2 != 0 || !text.All(Uri.IsHexDigit))
            {
                return text;
            }

            var bytes = new byte[text.Length / 2];
            for (int index = 0; index < bytes.Length; index++)
            {
                bytes[index] = Convert.ToByte(text.Substring(index * 2, 2), 16);
            }

            return Encoding.UTF8.GetString(bytes);
        }

        private static IEnumerable<string> GetPaths(Dictionary<string, object> history, string listName)
        {
            if (!history.TryGetValue(listName, out object list) || !(list is ArrayList entries))
            {
                return Enumerable.Empty<string>();
            }

            return entries
                .OfType<Dictionary<string, object>>()
                .Select(entry => entry.TryGetValue("path", out object path) ? path as string : null)
                .Where(path => !string.IsNullOrEmpty(path));
        }

        private MruItemViewModel CreateMruItem(string rawValue, MruItemKind kind)
        {
            string fullItemPath = GetFilePath(rawValue);
            return new MruItemViewModel(false)
            {
                Kind = kind,
                RawValue = rawValue,
                FullItemPath = fullItemPath,
                ParentPath = FileHelper.GetDirectoryPath(fullItemPath),
                LocalName = Path.GetFileName(fullItemPath)
            };
        }
    }
}
