/*
 * Holds application state marked serializable: a bitmap cache created on first read, the current
 * page id, DPI info, and a list of hidden page ids that starts empty.
 */
namespace Cyteno.Emaroo {
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class PersistentApplicationData {
        public PersistentApplicationData() {
            HiddenPageIds = new List<string>();
        }

        private BitmapCache lazy_bitmapCache;


        /// <summary>
        /// The getter never returns null, and assigning null makes the next read create a fresh
        /// cache.
        /// </summary>
        public BitmapCache   BitmapCache    { get {
                                                    return lazy_bitmapCache ?? (lazy_bitmapCache = new BitmapCache());
                                                }
                                              set { lazy_bitmapCache = value; }
        }

        public string        CurrentPageId  { get; set; }

        public DpiInfo       Dpi            { get; set; }

        public List<string>  HiddenPageIds  { get; set; }
    }
}
