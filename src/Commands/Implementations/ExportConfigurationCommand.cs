/*
 * Exports the current configuration to a file. A dialog lets the user choose which items to
 * include, a save dialog picks the path, and the filtered configuration is written as readable
 * JSON. Cancelling either dialog ends the command without writing anything. Serialization and
 * write failures are reported rather than thrown.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Text;
using Cyteno.Emaroo.Dialogs;
using Cyteno.Emaroo.Json;
using Cyteno.Emaroo.Properties;
using Cyteno.Emaroo.Services;
using Cyteno.Emaroo.ViewModels;

namespace Cyteno.Emaroo.Commands.Implementations
{
    [Export]
    public class ExportConfigurationCommand : Command
    {
        /// <summary>
        /// The last path written successfully, offered as the proposed name on the next export;
        /// null until the first export succeeds.
        /// </summary>
        private string _exportFilePath;

        [Import]
        public IMainWindowProvider MainWindowProvider { get; set; }

        [Import]
        public CompositionContainer CompositionContainer { get; set; }

        [Import]
        public IFileDialogService FileDialogService { get; set; }

        [Import]
        public IConfigurationService ConfigurationService { get; set; }

        [Import]
        public IErrorReporter ErrorReporter { get; set; }

        protected override void DoExecute()
        {
            var currentConfiguration = this.ConfigurationService.GetConfiguration();

            var viewModel = new ExportConfigurationDialogViewModel();
            // Fills the view model's imports from the container before it is initialized and
            // shown.
            this.CompositionContainer.ComposeParts(viewModel);

            viewModel.Initialize(currentConfiguration);

            var dialog = new ExportConfigurationDialog
                             {
                                 Owner = this.MainWindowProvider.MainWindow,
                                 DataContext = viewModel
                             };

            // ShowDialog returns bool?, and null is treated like Cancel.
            var isOkayClicked = dialog.ShowDialog() ?? false;
            if (!isOkayClicked)
            {
                return;
            }

            var proposedFileName = _exportFilePath;
            if (!FileDialogService.SpecifyFileForWriting("Export Configuration",
                Resources.ConfigurationFileDialogFileTypeMask,
                Resources.ConfigurationFileDialogDefaultExtension,
                ref proposedFileName))
            {
                return;
            }

            try
            {
                var filter = viewModel.GetItemFilter();
                var configurationJson = this.ConfigurationService.GetJson(JsonFormatting.Readable, filter);

                // Uses the same encoding that ImportConfigurationCommand uses for reading, so
                // exported files are read back with a matching encoding.
                File.WriteAllText(proposedFileName, configurationJson, Encoding.Default);
                // Stored only after the write succeeds, so a failed attempt keeps the earlier
                // suggestion.
                _exportFilePath = proposedFileName;
            }
            catch (Exception exception)
            {
                this.ErrorReporter.ReportProblem("Error exporting the configuration.", exception);
            }
        }

        protected override bool DoCanExecute()
        {
            return true;
        }
    }
}
