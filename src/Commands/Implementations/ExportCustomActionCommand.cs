/*
 * Saves one custom action as a readable JSON file at a path the user picks. The proposed name is
 * the action's display name turned into a valid file name. A null parameter disables the command,
 * and cancelling the save dialog writes nothing.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Text;
using Cyteno.Emaroo.Helpers;
using Cyteno.Emaroo.Properties;
using Cyteno.Emaroo.Services;
using Cyteno.Emaroo.ViewModels;

namespace Cyteno.Emaroo.Commands.Implementations
{
    [Export]
    public class ExportCustomActionCommand : Command<CustomActionViewModel>
    {
        [Import]
        public IFileDialogService FileDialogService { get; set; }

        [Import]
        public IErrorReporter ErrorReporter { get; set; }

        protected override void DoExecute(CustomActionViewModel customActionViewModel)
        {
            if (customActionViewModel == null)
            {
                return;
            }

            // This name is only a suggestion; the dialog may hand back a different path through
            // the ref argument.
            string proposedFileName = FileHelper.GetValidFileName(customActionViewModel.DisplayName);
            if (!FileDialogService.SpecifyFileForWriting(
                    "Export Custom Action",
                    Resources.CustomActionFileDialogFileTypeMask,
                    Resources.CustomActionFileDialogDefaultExtension,
                    ref proposedFileName))
            {
                return;
            }

            // Serialization runs outside the try, so only a failure of the file write is caught
            // and reported here.
            string configurationJson = customActionViewModel.GetConfiguration().ToJson(Emaroo.Json.JsonFormatting.Readable);
            try
            {
                File.WriteAllText(proposedFileName, configurationJson, Encoding.Default);
            }
            catch (Exception exception)
            {
                this.ErrorReporter.ReportProblem("Error writing the export file.", exception);
            }
        }

        protected override bool DoCanExecute(CustomActionViewModel customActionViewModel)
        {
            return customActionViewModel != null;
        }
    }
}
