/*
 * Answers whether a named executable provider is marked available in an XML document. On the first
 * query it reads every ExecutableProvider element under the root into a name-to-flag dictionary,
 * and it answers that query and all later ones from that cache.
 */
namespace Cyteno.Emaroo {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Xml.Linq;

    public class DemoData {
        private readonly XDocument _demoData;
        private Dictionary<string, bool> _isAvailableByName;

        public DemoData([SuppressMessage("ReSharper", "JoinNullCheckWithUsage")]XDocument demoData) {
            if (demoData == null) {
                throw new ArgumentNullException("demoData");
            }
            _demoData = demoData;
        }

        public bool IsExecutableProviderAvailable(string name) {
            if (_demoData == null || _demoData.Root == null) {
                throw new InvalidOperationException("Demo data not set!");
            }
            // The cache is built once, on the first call, so later edits to the XDocument are
            // never seen.
            if (_isAvailableByName == null) {
                _isAvailableByName = new Dictionary<string, bool>();
                // A missing Available attribute becomes "", which bool.Parse rejects with a
                // FormatException. A missing Name becomes the key "". When names repeat, the last
                // element wins.
                foreach (var item in _demoData.Root.Descendants("ExecutableProvider")
                                                   .Select(element => new {
                                                       Available = bool.Parse((element.Attribute("Available") ?? new XAttribute("Available", "")).Value),
                                                       Name      =       ((element.Attribute("Name")      ?? new XAttribute("Name", "")).Value)
                                                   })) {
                    _isAvailableByName[item.Name] = item.Available;
                }
            }
            var isAvailable = false;
            // Lookup is case-sensitive, a name absent from the document yields false, and a null
            // name makes TryGetValue throw.
            if (_isAvailableByName.TryGetValue(name, out isAvailable)) {
                return isAvailable;
            }
            return false;
        }
    }
}
