using System.Collections.Generic;
using Cyteno.Emaroo.ViewModels;

namespace Cyteno.Emaroo.Services
{
    /// <summary>
    /// The dialogs around custom actions.
    /// </summary>
    public interface ICustomActionDialogService
    {
        /// <summary>
        /// Edits the custom action; true when the user confirmed the changes.
        /// </summary>
        bool Edit(CustomActionViewModel customAction, string title, string productId);

        /// <summary>
        /// Shows what a custom action is about to run and lets the user change it; false when the
        /// user cancelled.
        /// </summary>
        bool ShowDebugInfoBeforeRun(string customActionName, ref string executablePath, ref string arguments, ref string workingDirectory, KeyValuePair<string, string>[] allMacros);
    }
}
