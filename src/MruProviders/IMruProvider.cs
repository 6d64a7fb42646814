using System;
using System.Collections.Generic;

namespace Cyteno.Emaroo.MruProviders
{
    /// <summary>
    /// Reads one application's list of recently used items.
    /// </summary>
    public interface IMruProvider
    {
        string Id { get; }

        MruItemKind ItemKind { get; }

        bool IsSetupComplete { get; set; }

        event EventHandler IsSetupCompleteChanged;

        IList<MruItemViewModel> GetMruItems();
    }
}
