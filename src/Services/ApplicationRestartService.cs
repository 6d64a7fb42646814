using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Windows;

namespace Cyteno.Emaroo.Services
{
    [Export(typeof(IApplicationRestartService))]
    public class ApplicationRestartService : IApplicationRestartService
    {
        public void Restart()
        {
            var executablePath = Process.GetCurrentProcess().MainModule.FileName;
            var application = Application.Current;

            // The new instance is started once this one has closed its windows, so that it reads
            // the data this one saves on closing.
            application.Exit += (sender, e) => Process.Start(executablePath);
            application.Shutdown();
        }
    }
}
