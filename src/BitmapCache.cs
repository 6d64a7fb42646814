using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Cyteno.Emaroo.MruProviders;
using System.Runtime.Serialization;

namespace Cyteno.Emaroo
{
    /// <summary>
    /// The icons for most file types are identically but the icons of some file types are different for each instance of a file.
    /// The reason can be that the individual instances are actually started using different programs such as executables.
    /// The cache makes sure that only a few bitmaps have to be stored in case all files use the same icon (e.g. fo any .txt file, the shell uses the Notepad icon in most cases)
    /// </summary>
    [Serializable]
    public class BitmapCache
    {
        /// <summary>
        /// Each extension is wrapped in '|' so that only whole extensions match. ".exe" is found as
        /// "|.exe|", while ".ex" is not.
        /// </summary>
        const string _IndividualInstanceExtensions = "|.exe|.sln|.dsw|.vcw|.csproj|.dbproj|.vdproj|.vdp|.dsp|.vcp|.vbproj|.vcproj||";

        /// <summary>
        /// m_keys and m_icons are parallel lists: the icon at index i belongs to the key at index
        /// i. Only these two lists are serialized.
        /// </summary>
        private readonly List<string> m_keys = new List<string>();
        private readonly List<BitmapSerializationWrapper> m_icons = new List<BitmapSerializationWrapper>();
        /// <summary>
        /// The lookup is not serialized. It is rebuilt from the parallel lists on first use after
        /// deserialization.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, BitmapSerializationWrapper> lazy_iconsByKey;

        private Dictionary<string, BitmapSerializationWrapper> IconsByKey 
        {
            get 
            {
                if (lazy_iconsByKey == null) 
                {
                    lazy_iconsByKey = CreateIconsByKeyLookup();
                }
                return lazy_iconsByKey;
            }
        }

        private Dictionary<string, BitmapSerializationWrapper> CreateIconsByKeyLookup()
        {
            var lookup = new Dictionary<string, BitmapSerializationWrapper>();
            for (var i = 0; i < m_keys.Count; ++i)
            {
                lookup[m_keys[i]] = m_icons[i];
            }
            return lookup;
        }
        public void CacheBitmap(string fullPath, MruItemKind kind, Bitmap bitmap)
        {
            var key = GetKey(fullPath, kind);
            var bitmapSerializationWrapper = new BitmapSerializationWrapper
            {
                Bitmap = bitmap
            };
            
            // A key that is already cached gets its icon replaced in place, so the two lists stay
            // the same length and stay in step.
            var cachedBitmapIndex = m_keys.IndexOf(key);
            if (cachedBitmapIndex == -1)
            {
                m_keys.Add(key);
                m_icons.Add(bitmapSerializationWrapper);
            }
            else
            {
                m_icons[cachedBitmapIndex] = bitmapSerializationWrapper;
            }

            // The lookup is updated as well, so it agrees with the lists without having to be
            // rebuilt.
            IconsByKey[key] = bitmapSerializationWrapper;
        }
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Keys", m_keys);
            info.AddValue("Icons", m_icons);
        }
        public bool TryGetBitmap(string fullPath, MruItemKind kind, out Bitmap bitmap)
        {
            var key = GetKey(fullPath, kind);
            BitmapSerializationWrapper bitmapWrapper;
            var containsKey = IconsByKey.TryGetValue(key, out bitmapWrapper);
            if (containsKey)
            {
                bitmap = bitmapWrapper.Bitmap;
                return containsKey;
            }

            bitmap = null;
            return containsKey;
        }
        /// <summary>
        /// Examples: "C:\a\Notes.TXT" gives ".txt", so it shares one icon with all .txt files.
        /// "C:\a\App.sln" gives "c:\a\app.sln", an icon for that file alone. A folder gives "", one
        /// shared icon for all folders.
        /// </summary>
        static string GetKey(string fullPath, MruItemKind kind)
        {
            if (fullPath == null)
            {
                return null;
            }
            var extension = Path.GetExtension(fullPath).ToLower();
            if (string.IsNullOrEmpty(extension))
            {
                if (kind != MruItemKind.File)        //bitmap in cache is a path
                {
                    return string.Empty;    //paths
                }
                // A file without an extension cannot share an icon by type, so its lowercased full
                // path is the key.
                return fullPath.ToLower();      //other files have no extension.
            }
            if (!_IndividualInstanceExtensions.Contains("|" + extension + "|"))    //bitmap in cache is the extension
            {
                return extension;
            }
            return fullPath.ToLower();
        }
        /// <summary>
        /// The lookup and both lists are cleared together, so none of them can keep a stale entry.
        /// </summary>
        public void Clear()
        {
            IconsByKey.Clear();
            m_icons.Clear();
            m_keys.Clear();
        }
    }
}
