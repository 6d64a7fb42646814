/*
 * Opens the two modal dialogs for custom actions. One edits an action. The other shows the
 * resolved command before it runs and lets the user change it. Both are owned by the main window
 * and count as accepted only when ShowDialog returns true.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Windows;
using Cyteno.Emaroo.Dialogs;
using Cyteno.Emaroo.MruProviders;
using Cyteno.Emaroo.ViewModels;

namespace Cyteno.Emaroo.Services
{
    [Export(typeof(ICustomActionDialogService))]
    public class CustomActionDialogService : ICustomActionDialogService
    {
        [Import]
        public CompositionContainer CompositionContainer { get; set; }

        [Import]
        public IPageCollectionProvider PageCollectionProvider { get; set; }

        /// <summary>
        /// The macro menus follow the kind of items the product's page lists; without such a page
        /// they offer the macros of both files and directories.
        /// </summary>
        public bool Edit(CustomActionViewModel customAction, string title, string productId)
        {
            // There may be no page for the product id; then the application name is null and the
            // item kind falls back below.
            var page = PageCollectionProvider.GetPage(productId);
            var applicationName = page?.ApplicationName;
            // Only an MRU list page knows which kind of items it lists; any other page, or no
            // page, gives MruItemKind.Mixed.
            var mruItemKind = page is MruListPageViewModel mruListPage ? mruListPage.ItemKind : MruItemKind.Mixed;

            // The window title adds the application name only when there is one: title "Edit" with
            // name "App" gives "Edit - App".
            var viewModel = new CustomActionEditDialogViewModel(customAction, applicationName, mruItemKind)
            {
                DialogTitle = title,
                WindowTitle = string.IsNullOrEmpty(applicationName) ? title : title + " - " + applicationName
            };
            // The container fills the view model's imports before the dialog binds to it.
            CompositionContainer.SatisfyImportsOnce(viewModel);

            var dialog = new CustomActionEditDialog
            {
                Owner = Application.Current.MainWindow,
                DataContext = viewModel
            };

            // ShowDialog returns null or false when the dialog closes without acceptance; then
            // Commit is skipped and false is returned.
            if (dialog.ShowDialog() != true)
            {
                return false;
            }

            viewModel.Commit();
            return true;
        }

        /// <summary>
        /// The three ref values take the dialog's edited values only when the user accepts; on
        /// cancel they keep the values passed in and false is returned.
        /// </summary>
        public bool ShowDebugInfoBeforeRun(string customActionName, ref string executablePath, ref string arguments, ref string workingDirectory, KeyValuePair<string, string>[] allMacros)
        {
            var dialog = new CustomActionDebugInfoDialog
            {
                Owner = Application.Current.MainWindow,
                CustomActionName = customActionName,
                ExecutablePath = executablePath,
                Arguments = arguments,
                WorkingDirectory = workingDirectory,
                AllMacros = allMacros
            };

            if (dialog.ShowDialog() != true)
            {
                return false;
            }

            executablePath = dialog.ExecutablePath;
            arguments = dialog.Arguments;
            workingDirectory = dialog.WorkingDirectory;
            return true;
        }
    }
}
