using System.ComponentModel.Composition;
using System.IO;
using System.Windows;
using Microsoft.Win32;

namespace Cyteno.Emaroo.Services
{
    /// <summary>
    /// Lets the user choose a file with the common Open and Save dialogs.
    /// </summary>
    [Export(typeof(IFileDialogService))]
    public class FileDialogService : IFileDialogService
    {
        public bool SpecifyFileForWriting(string title, string fileTypeMask, string defaultExtension, ref string filePath)
        {
            return ShowDialog(new SaveFileDialog(), title, fileTypeMask, defaultExtension, ref filePath);
        }

        public bool SpecifyFileForOpening(string title, string fileTypeMask, string defaultExtension, ref string filePath)
        {
            return ShowDialog(new OpenFileDialog(), title, fileTypeMask, defaultExtension, ref filePath);
        }

        private static bool ShowDialog(FileDialog dialog, string title, string fileTypeMask, string defaultExtension, ref string filePath)
        {
            dialog.Title = title;
            dialog.Filter = fileTypeMask;
            dialog.DefaultExt = defaultExtension;

            // The given path opens the dialog in its directory with its file name filled in.
            if (!string.IsNullOrEmpty(filePath))
            {
                dialog.InitialDirectory = Path.GetDirectoryName(filePath);
                dialog.FileName = Path.GetFileName(filePath);
            }

            if (dialog.ShowDialog(Application.Current?.MainWindow) != true)
            {
                return false;
            }

            filePath = dialog.FileName;
            return true;
        }
    }
}
