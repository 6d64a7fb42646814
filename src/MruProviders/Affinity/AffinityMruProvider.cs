/*
 * Reads recent-file paths from an XML settings file under the user's roaming application-data
 * folder and turns each path into a file item. The base class fixes the full file path in its
 * constructor and parses the file again on every collection. The two exported subclasses only
 * supply an id and a relative path. A missing file gives an empty array, not an error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Cyteno.Emaroo.Helpers;

namespace Cyteno.Emaroo.MruProviders.Affinity
{
    public class AffinityMruProvider : MruProvider
    {
        /// <summary>
        /// Absolute path of the XML file, set once from the relative path given by the subclass.
        /// </summary>
        private readonly string _userConfigFileName;

        protected AffinityMruProvider(string id, string relativeConfigFilePath)
            : base(id, true)
        {
            _userConfigFileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), relativeConfigFilePath);
        }

        public override MruItemKind ItemKind
        {
            get { return MruItemKind.File; }
        }

        protected override MruItemViewModel[] DoCollectMruItems()
        {
            var resultItems = new List<MruItemViewModel>(); 
            if (!File.Exists(_userConfigFileName))
            {
                return resultItems.ToArray();
            }

            using (var xmlReader = new XmlTextReader(_userConfigFileName))
            {
                // With no resolver, external entities and DTDs referenced by the file are not
                // fetched while loading.
                xmlReader.XmlResolver = null;
                var doc = XDocument.Load(xmlReader);
                // Each /Settings/Paths/string element, in document order, is one path. The query
                // has no namespace, so elements in a namespace are not matched.
                var recentItems = doc.XPathSelectElements("/Settings/Paths/string")
                    .Select(path => path.Value);
                foreach (string item in recentItems)
                {
                    // The stored text is used unchanged as both the raw value and the full path.
                    // Only the name and parent folder are split from it.
                    var mruItem = new MruItemViewModel(false)
                    {
                        Kind = ItemKind,
                        RawValue = item,
                        FullItemPath = item,
                        ParentPath = FileHelper.GetDirectoryPath(item),
                        LocalName = Path.GetFileName(item)
                    };
                    resultItems.Add(mruItem);
                }

                return resultItems.ToArray();
            }
        }
    }

    [System.ComponentModel.Composition.Export(typeof(IMruProvider))]
    public class AffinityDesignerMruProvider : AffinityMruProvider
    {
        public AffinityDesignerMruProvider() : base("affinityDesigner", @"Affinity\Designer\1.0\Settings\RecentFiles.xml")
        {
            // empty on purpose
        }
    }

    [System.ComponentModel.Composition.Export(typeof(IMruProvider))]
    public class AffinityPhotoMruProvider : AffinityMruProvider
    {
        public AffinityPhotoMruProvider() : base("affinityPhoto", @"Affinity\Photo\1.0\Settings\RecentFiles.xml")
        {
            // empty on purpose
        }
    }
}
