/*
 * Ends the application after saving the configuration. It is always enabled, and the launching
 * commands run it once their process has started.
 */
using System.ComponentModel.Composition;
using System.Windows;
using Cyteno.Emaroo.Services;

namespace Cyteno.Emaroo.Commands.Implementations
{
    /// <summary>
    /// Saves the configuration and shuts the application down.
    /// </summary>
    [Export]
    public class ExitApplicationCommand : Command
    {
        [Import]
        public IConfigurationService ConfigurationService { get; set; }

        protected override void DoExecute()
        {
            // Saving has to come before Shutdown, because Shutdown ends the application.
            ConfigurationService.Save();
            Application.Current.Shutdown();
        }

        protected override bool DoCanExecute()
        {
            return true;
        }
    }
}
