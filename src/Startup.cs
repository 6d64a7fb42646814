/*
 * Entry point: builds the App, composes it with a MEF container drawn from five catalogs, and only
 * then shows the main window and starts the message loop. Composition fills App's MainWindow
 * import. It also exports the container itself and a directory-exclusion service loaded from a
 * text file beside the executable. Any composition failure is shown in a message box and ends Main
 * before Run.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.IO;
using System.Reflection;
using System.Windows;
using Cyteno.Emaroo.Helpers;
using Cyteno.Emaroo.MruProviders;
using Cyteno.Emaroo.Services;

namespace Cyteno.Emaroo
{
    public class Startup
    {
        /// <summary>
        /// Kept in a static field so the container outlives Compose. It is also exported into
        /// itself, so parts can import it.
        /// </summary>
        private static CompositionContainer s_container;

        [STAThread]
        public static void Main()
        {
            var options = MruProviderCatalogOptions.None;
            var application = new App();
            if (!Compose(application, options))
            {
                return;
            }

            // MainWindow is set here only because Compose succeeded and satisfied App's import.
            // Run then processes the window's messages.
            application.MainWindow.Show();
            application.Run();
        }
        private static string GetApplicationFileName()
        {
            return Assembly.GetEntryAssembly().Location;
        }

        private static string GetExcludedDirectoriesConfigFileName()
        {
            return Path.Combine(FileHelper.GetDirectoryPath(GetApplicationFileName()), "ExcludedDirectories.txt");
        }
        private static IMruItemGlobalExclusionsService ComposeGlobalExclusionsService()
        {
            var globalExclusionsService = new MruItemGlobalExclusionsService();

            var excludedDirectoriesConfigFile = GetExcludedDirectoriesConfigFileName();
            // A missing file is not an error. The service is returned without
            // LoadDirectoryExclusions ever being called.
            if (File.Exists(excludedDirectoriesConfigFile))
            {
                globalExclusionsService.LoadDirectoryExclusions(excludedDirectoriesConfigFile);
            }

            return globalExclusionsService;
        }
        private static bool Compose(App application, MruProviderCatalogOptions options)
        {
            try
            {
                // DisableSilentRejection makes a part with unsatisfied imports raise an error
                // instead of being dropped quietly, so such problems reach the catch below.
                s_container = new CompositionContainer(CreateCatalog(options), CompositionOptions.DisableSilentRejection);

                var batch = new CompositionBatch();
                batch.AddPart(application);
                batch.AddExportedValue(s_container);
                // The service is exported under the IMruItemGlobalExclusionsService contract,
                // which is the method's return type, so importers must ask for the interface.
                batch.AddExportedValue(ComposeGlobalExclusionsService());

                s_container.Compose(batch);
            }
            catch (Exception e)
            {
                // Exception.ToString includes inner exceptions. Returning false makes Main exit
                // without running the application.
                MessageBox.Show(e.ToString());
                return false;
            }

            return true;
        }
        
        private static AggregateCatalog CreateCatalog(MruProviderCatalogOptions options)
        {
            return new AggregateCatalog(
                    new TypeCatalog(typeof(MainWindow)),
                    new ServicesCatalog(),
                    new ExecutableProviders.ExecutableProviderCatalog(),
                    new MruProviders.MruProviderCatalog(options),
                    new Commands.CommandCatalog()
                );
        }
        
    }
}
