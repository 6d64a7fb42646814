/*
 * Lists the files Notepad++ recorded as recently opened, reading them from the History section of
 * its config.xml in the roaming application data folder. The constructor fixes that path once per
 * instance. DoCollectMruItems overrides the base class's collection step: it loads the XML, keeps
 * every non-empty filename attribute in document order, and turns each one into a file item. If
 * the config file is missing, it returns an empty array instead of failing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Cyteno.Emaroo.Helpers;

namespace Cyteno.Emaroo.MruProviders.Misc
{
    /// <summary>
    /// Reads the recent-file history Notepad++ keeps in %APPDATA%\Notepad++\config.xml as
    /// &lt;NotepadPlus&gt;&lt;History&gt;&lt;File filename="..."/&gt;, most recent first.
    /// </summary>
    [Export(typeof(IMruProvider))]
    public class NotepadPlusPlusMruProvider : MruProvider
    {
        /// <summary>
        /// Absolute path to the config file, computed once; whether the file exists is only checked
        /// each time items are collected.
        /// </summary>
        private readonly string _configFileName;

        public NotepadPlusPlusMruProvider()
            : base(ProductId.NotepadPlusPlus, true)
        {
            // For example, an ApplicationData folder of C:\Data\Roaming gives
            // C:\Data\Roaming\Notepad++\config.xml.
            _configFileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Notepad++", "config.xml");
        }

        /// <summary>
        /// Every item this provider creates copies this value into its Kind, so all of them are
        /// files.
        /// </summary>
        public override MruItemKind ItemKind
        {
            get { return MruItemKind.File; }
        }

        protected override MruItemViewModel[] DoCollectMruItems()
        {
            var resultItems = new List<MruItemViewModel>();
            // Without a config file Notepad++ has not run yet, so there is nothing to list.
            if (!File.Exists(_configFileName))
            {
                return resultItems.ToArray();
            }

            // The using block disposes the reader even if loading throws; malformed XML surfaces
            // as an exception from XDocument.Load, because nothing here catches it.
            using (var xmlReader = new XmlTextReader(_configFileName))
            {
                // No resolver, so external entities and DTDs are not fetched while loading.
                xmlReader.XmlResolver = null;
                var doc = XDocument.Load(xmlReader);
                // The path is absolute, so only File elements directly under History under a root
                // NotepadPlus element are read. Casting a missing attribute to string gives null,
                // and the filter then drops it along with empty values.
                var recentFiles = doc.XPathSelectElements("/NotepadPlus/History/File")
                    .Select(file => (string)file.Attribute("filename"))
                    .Where(fileName => !string.IsNullOrEmpty(fileName));
                // The query runs lazily here, so entries keep document order and duplicate
                // filenames are kept as separate items.
                foreach (string recentFile in recentFiles)
                {
                    // RawValue keeps the attribute text exactly as written, while the path fields
                    // below are built from the value GetFilePath returns.
                    string fullItemPath = GetFilePath(recentFile);
                    var mruItem = new MruItemViewModel(false)
                    {
                        Kind = ItemKind,
                        RawValue = recentFile,
                        FullItemPath = fullItemPath,
                        ParentPath = FileHelper.GetDirectoryPath(fullItemPath),
                        LocalName = Path.GetFileName(fullItemPath)
                    };
                    resultItems.Add(mruItem);
                }

                // Returning inside the using block still disposes the reader once the array is
                // built.
                return resultItems.ToArray();
            }
        }
    }
}
