using System.Windows;

namespace Cyteno.Emaroo.Services
{
    /// <summary>
    /// Gives the main window, e.g. as the owner of dialogs.
    /// </summary>
    public interface IMainWindowProvider
    {
        Window MainWindow { get; }
    }
}
