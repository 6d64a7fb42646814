/*
 * Reads one pipe-separated list of recent projects from a user.config XML file and turns each
 * entry into a file item. Subclasses pass only an id and a path relative to roaming application
 * data, which the constructor resolves once. Each collection reloads the file, so the result
 * reflects the file's current contents. A missing file, or no matching element, gives an empty
 * array.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Cyteno.Emaroo.Helpers;

namespace Cyteno.Emaroo.MruProviders.Blend
{
    public class  BlendMruProvider : MruProvider
    {
        private readonly string _userConfigFileName;
        /// <summary>
        /// Separator between entries in the stored recent-projects text.
        /// </summary>
        private readonly char[] _MruProjectsDivider = {'|'}; 

        protected BlendMruProvider(string id, string relativeConfigFilePath)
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
                xmlReader.XmlResolver = null;
                var doc = XDocument.Load(xmlReader);
                // Only the first PrimitiveObject element whose Name attribute is "RecentProjects"
                // is used. Element lookup has no namespace, so namespaced elements are skipped.
                var recentProjects = doc.Descendants("PrimitiveObject")
                    .Where(tag => (string)tag.Attribute("Name") == "RecentProjects")
                    .Select(tag => tag.Value)
                    .FirstOrDefault();

                // FirstOrDefault gives null when no element matched. An element with empty text
                // instead falls through and splits to nothing.
                if (recentProjects == null)
                {
                    return resultItems.ToArray();
                }

                // Empty segments are dropped, so "C:\a.sln||C:\b.sln|" yields two entries.
                string[] recentProjectItems = recentProjects.Split(_MruProjectsDivider, StringSplitOptions.RemoveEmptyEntries);
                foreach (string recentProjectItem in recentProjectItems)
                {
                    // RawValue keeps the stored segment. Path, name and parent all come from the
                    // value returned by GetFilePath.
                    string fullItemPath = GetFilePath(recentProjectItem);
                    var item = new MruItemViewModel(false)
                    {
                        Kind = ItemKind,
                        RawValue = recentProjectItem,
                        FullItemPath = fullItemPath,
                        ParentPath = FileHelper.GetDirectoryPath(fullItemPath),
                        LocalName = Path.GetFileName(fullItemPath)
                    };
                    resultItems.Add(item);
                }

                return resultItems.ToArray();
            }
        }
    }
}
