/*
 * Checks that CustomActionsProvider builds each page's custom actions from the saved executable
 * configurations. It also checks that a new configuration refills the collections that pages
 * already hold. The provider is composed with two doubles: a persistence service that hands back
 * in-memory saved data, and a page collection provider with no pages. The tests fill the saved
 * data before composing, then read actions by page id.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using Cyteno.Emaroo.Configuration;
using Cyteno.Emaroo.Services;
using Cyteno.Emaroo.ViewModels;
using Xunit;

namespace Cyteno.Emaroo.Tests.Services
{
    public class CustomActionsProviderTests
    {
        /// <summary>
        /// xUnit creates a new instance per test, so saved executables never carry over between
        /// tests.
        /// </summary>
        private readonly PersistentApplicationData2 _savedData = new PersistentApplicationData2();

        /// <summary>
        /// Each call builds a new container, and therefore a new provider, over the same saved
        /// data.
        /// </summary>
        private ICustomActionsProvider ComposeProvider()
        {
            var container = new CompositionContainer(new TypeCatalog(typeof(CustomActionsProvider)), CompositionOptions.DisableSilentRejection);
            var batch = new CompositionBatch();
            batch.AddExportedValue<IApplicationDataPersistenceService>(new PersistenceServiceDouble(_savedData));
            batch.AddExportedValue<IPageCollectionProvider>(new NoPagesProvider());
            container.Compose(batch);
            return container.GetExportedValue<ICustomActionsProvider>();
        }

        [Fact]
        public void EachPageGetsItsSavedCustomActions()
        {
            _savedData.ExecutableConfigurations.Add(CreateExecutable("notepad", "Notepad", "Open copy", "Print"));
            _savedData.ExecutableConfigurations.Add(CreateExecutable("typora", "Typora", "Export PDF"));

            var provider = ComposeProvider();

            Assert.Equal(new[] { "Open copy", "Print" }, provider.GetCustomActionsForPage("notepad").Select(action => action.DisplayName));
            Assert.Equal(new[] { "Export PDF" }, provider.GetCustomActionsForPage("typora").Select(action => action.DisplayName));
        }

        [Fact]
        public void ANewConfigurationRefillsTheCollectionsThePagesHold()
        {
            _savedData.ExecutableConfigurations.Add(CreateExecutable("notepad", "Notepad", "Open copy", "Print"));
            _savedData.ExecutableConfigurations.Add(CreateExecutable("typora", "Typora", "Export PDF"));
            var provider = ComposeProvider();
            // These collections are kept to show that the set call below changes the objects pages
            // already hold, rather than handing out new ones.
            var notepadActions = provider.GetCustomActionsForPage("notepad");
            var typoraActions = provider.GetCustomActionsForPage("typora");

            provider.SetCustomActionConfiguration(new ConfigurationSettings { Executables = new[] { CreateExecutable("notepad", "Notepad", "Compare") } });

            Assert.Equal(new[] { "Compare" }, notepadActions.Select(action => action.DisplayName));
            // typora is absent from the new configuration, so its collection is emptied rather
            // than left as it was.
            Assert.Empty(typoraActions);
            // The provider's own configurations also reflect the new settings instead of the saved
            // data it started from.
            var notepadConfiguration = provider.GetExecutableConfigurations().Single(executable => executable.Id == "notepad");
            Assert.Equal(new[] { "Compare" }, notepadConfiguration.CustomActions.Select(action => action.DisplayName));
        }

        /// <summary>
        /// Every action runs $(ExeFilePath). Passing no names gives the executable an empty action
        /// array.
        /// </summary>
        private static ExecutableConfiguration CreateExecutable(string id, string displayName, params string[] customActionNames)
        {
            return new ExecutableConfiguration
            {
                Id = id,
                DisplayName = displayName,
                CustomActions = customActionNames.Select(name => new CustomActionConfiguration { DisplayName = name, ExecutablePath = "$(ExeFilePath)" }).ToArray()
            };
        }

        private class PersistenceServiceDouble : IApplicationDataPersistenceService
        {
            public PersistenceServiceDouble(PersistentApplicationData2 applicationData)
            {
                ApplicationData = applicationData;
            }

            public PersistentApplicationData2 ApplicationData { get; }

            /// <summary>
            /// Does nothing, so these tests never write settings to disk.
            /// </summary>
            public void Save()
            {
            }
        }

        /// <summary>
        /// The pages are WPF view models, which do not load here; every page id used is in the
        /// saved data, so none is looked up.
        /// </summary>
        private class NoPagesProvider : IPageCollectionProvider
        {
            public ObservableCollection<PageViewModel> Pages => null;

            public PageViewModel GetPage(string id)
            {
                return null;
            }
        }
    }
}
