/*
 * Imports a configuration file. The user picks a file, it is parsed as JSON, a dialog shows how it
 * merges with the current configuration, and the merged result is applied. The current
 * configuration is captured first so it can be restored if applying fails. Any failure before the
 * dialog is reported and ends the command without changes, and cancelling either dialog also
 * leaves the configuration untouched.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Text;
using Cyteno.Emaroo.Configuration;
using Cyteno.Emaroo.Dialogs;
using Cyteno.Emaroo.Properties;
using Cyteno.Emaroo.Services;
using Cyteno.Emaroo.ViewModels;

namespace Cyteno.Emaroo.Commands.Implementations
{
    [Export]
    public class ImportConfigurationCommand : Command
    {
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
            // Snapshot taken before any change; it is used only for the rollback at the end.
            var oldConfiguration = ConfigurationService.GetConfiguration();

            // Null means the open dialog proposes no file.
            var filePath = (string)null;
            if (!FileDialogService.SpecifyFileForOpening("Import Configuration",
                Resources.ConfigurationFileDialogFileTypeMask,
                Resources.ConfigurationFileDialogDefaultExtension,
                ref filePath))
            {
                return;
            }

            ConfigurationSettings settingsToImport;
            try
            {
                // Files ending with the custom-action extension are turned away with a hint,
                // because they belong to the separate custom-action import.
                if (filePath.EndsWith(Resources.CustomActionFileDialogDefaultExtension))
                {
                    this.ErrorReporter.ReportProblem(
                        "Please use the Import button on the right to import an" + Environment.NewLine
                        + "individual custom action (\".action.json\") file.");
                    return;
                }

                settingsToImport = ConfigurationSettings.FromJson(File.ReadAllText(filePath, Encoding.Default));
            }
            catch (NullReferenceException)
            {
                this.ErrorReporter.ReportProblem("Error reading the configuration.");
                return;
            }
            catch (Exception exception)
            {
                this.ErrorReporter.ReportProblem("Error reading the configuration.", exception);
                return;
            }

            var viewModel = new ImportConfigurationDialogViewModel();
            this.CompositionContainer.ComposeParts(viewModel);

            viewModel.Initialize(oldConfiguration, settingsToImport);

            var dialog = new ImportConfigurationDialog
                             {
                                 Owner = this.MainWindowProvider.MainWindow,
                                 DataContext = viewModel
                             };
            var isOkayClicked = dialog.ShowDialog() ?? false;
            if (!isOkayClicked)
            {
                return;
            }

            // Holds the merge choices the user made in the dialog.
            var newSettings = viewModel.GetMergedConfiguration();
            try
            {
                this.ConfigurationService.SetConfiguration(newSettings);
            }
            catch (Exception exception)
            {
                this.ErrorReporter.ReportProblem("Error importing the configuration", exception);
                // Restores the snapshot after reporting the error. This call is not guarded, so an
                // exception thrown here propagates to the caller.
                this.ConfigurationService.SetConfiguration(oldConfiguration);
            }
        }

        protected override bool DoCanExecute()
        {
            return true;
        }
    }
}
