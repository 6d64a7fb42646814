/*
 * After the user confirms a notice, clears the file-icon bitmap cache and restarts the application
 * so the icons are loaded again. Cancelling leaves everything as it is.
 */
using System.ComponentModel.Composition;
using Cyteno.Emaroo.Properties;
using Cyteno.Emaroo.Services;

namespace Cyteno.Emaroo.Commands.Implementations
{
    [Export]
    public class ForceFileIconReloadCommand : Command
    {
        [Import(typeof(IFileIconProvider))]
        public IFileIconProvider FileIconProvider { get; set; }

        [Import(typeof(IUserConfirmationService))]
        public IUserConfirmationService UserConfirmationService { get; set; }

        [Import(typeof(IApplicationRestartService))]
        public IApplicationRestartService ApplicationRestartService { get; set; }

        protected override void DoExecute()
        {
            if (!UserConfirmationService.NotifyWithCancel(Resources.ReloadIconsMessage))
            {
                return;
            }

            // Done before Restart so that the restarted application finds no cached bitmaps.
            FileIconProvider.ClearBitmapCache();

            ApplicationRestartService.Restart();
        }

        protected override bool DoCanExecute()
        {
            return true;
        }
    }
}
