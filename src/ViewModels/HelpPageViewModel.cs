/*
 * Backs the always-visible Help page, registered with the key "help" and its icon. It exposes the
 * running version as major.minor.revision text, along with imported commands for visiting the
 * website and checking for updates.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using Cyteno.Emaroo.Helpers;
using Cyteno.Emaroo.Properties;
using Cyteno.Emaroo.Commands.Implementations;


namespace Cyteno.Emaroo.ViewModels
{
    public class HelpPageViewModel : PageViewModel
    {
        public string VersionNumberText
        {
            // Recomputed on every read; no value is cached.
            get { return VersionHelper.GetCurrentVersionAsMajorMinorRevision(); }
        }

        [Import(typeof(VisitWebsiteCommand))]
        public ICommand OpenWebsiteCommand { get; set; }

        [Import(typeof(CheckForUpdateCommand))]
        public ICommand CheckForUpdateCommand { get; set; }

        public HelpPageViewModel()
            : base("help", BitmapSourceCreator.FromBitmap(Resources.HelpTabIcon), "Help", PageVisibility.Always)
        {
        }
    }
}
