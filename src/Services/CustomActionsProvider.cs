/*
 * Keeps one ExecutableConfigurationViewModel per product id, each holding a live collection of
 * custom action view models. The collections are seeded from persisted application data when the
 * persistence service is imported. They are replaced wholesale by SetCustomActionConfiguration and
 * created on demand when a page asks for its actions. The getters return those entries and their
 * configurations ordered by ProductId.GetIndex rather than by dictionary order.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Collections.Generic;
using Cyteno.Emaroo.ViewModels;
using Cyteno.Emaroo.Configuration;

namespace Cyteno.Emaroo.Services
{
    [Export(typeof(ICustomActionsProvider))]
    public class CustomActionsProvider : ICustomActionsProvider
    {
        /// <summary>
        /// Product id to view model; a repeated id overwrites the earlier entry, so each id maps to
        /// exactly one view model.
        /// </summary>
        private readonly Dictionary<string, ExecutableConfigurationViewModel> _executableConfigurationViewModelsByProductId = new Dictionary<string, ExecutableConfigurationViewModel>();

        private IApplicationDataPersistenceService _applicationDataPersistenceService;
        
        [Import]
        public IApplicationDataPersistenceService ApplicationDataPersistenceService
        {
            get => _applicationDataPersistenceService;

            // Importing the service rebuilds entries from
            // ApplicationData.ExecutableConfigurations; assigning null stores null but leaves
            // existing entries untouched.
            set
            {
                _applicationDataPersistenceService = value;

                if (_applicationDataPersistenceService != null)
                {
                    foreach (var executableConfigurationSettings in _applicationDataPersistenceService.ApplicationData.ExecutableConfigurations)
                    {
                        var customActions = from customAction in executableConfigurationSettings.CustomActions select new CustomActionViewModel(customAction);
                        var executableConfigurationViewModel = new ExecutableConfigurationViewModel(executableConfigurationSettings.Id, executableConfigurationSettings.DisplayName);
                        executableConfigurationViewModel.CustomActions.AddRange(customActions);
                        _executableConfigurationViewModelsByProductId[executableConfigurationSettings.Id] = executableConfigurationViewModel;
                    }
                }
            }
        }

        [Import]
        public IPageCollectionProvider PageCollectionProvider { get; set; }

        /// <summary>
        /// The page id doubles as the product id, and the live collection is returned, so an
        /// unknown page gets a new empty entry that later configuration calls fill.
        /// </summary>
        public EnhancedObservableCollection<CustomActionViewModel> GetCustomActionsForPage(string pageId)
        {
            return GetExecutableConfigurationViewModel(pageId).CustomActions;
        }

        private ExecutableConfigurationViewModel GetExecutableConfigurationViewModel(string productId)
        {
            if (!_executableConfigurationViewModelsByProductId.TryGetValue(productId, out var executableConfigurationViewModel))
            {
                // When the page has no ApplicationName, the lookup itself is passed to the view
                // model instead of a fixed name.
                Func<string> getProductName = () => PageCollectionProvider.GetPage(productId)?.ApplicationName;
                var productName = getProductName();
                executableConfigurationViewModel = productName != null ? new ExecutableConfigurationViewModel(productId, productName) : new ExecutableConfigurationViewModel(productId, getProductName);
                _executableConfigurationViewModelsByProductId[productId] = executableConfigurationViewModel;
            }

            return executableConfigurationViewModel;
        }

        public void SetCustomActionConfiguration(ConfigurationSettings configuration)
        {
            // Clearing every entry first leaves executables missing from the new configuration
            // with no actions rather than stale ones.
            foreach (var entry in _executableConfigurationViewModelsByProductId)
            {
                entry.Value.CustomActions.Clear();
            }

            foreach (var executableConfiguration in configuration.Executables)
            {
                var executableConfigurationViewModel = GetExecutableConfigurationViewModel(executableConfiguration.Id);
                executableConfigurationViewModel.DisplayName = executableConfiguration.DisplayName;
                executableConfigurationViewModel.CustomActions.PerformBulkAction(() =>
                {
                    // Clearing again inside the bulk action means that if two executables share an
                    // id, the later one's actions replace the earlier ones instead of being
                    // appended.
                    executableConfigurationViewModel.CustomActions.Clear();
                    var customActions = from customAction in executableConfiguration.CustomActions select new CustomActionViewModel(customAction);
                    executableConfigurationViewModel.CustomActions.AddRange(customActions);
                });
            }
        }

        public IEnumerable<ExecutableConfigurationViewModel> GetExecutableConfigurationViewModels()
        {
            // The query is deferred, so it reflects the dictionary at the time it is enumerated,
            // not when this method is called.
            return from kvp in _executableConfigurationViewModelsByProductId orderby ProductId.GetIndex(kvp.Key) select kvp.Value;
        }

        public IEnumerable<ExecutableConfiguration> GetExecutableConfigurations(Func<object, bool> includeItem)
        {
            return from kvp in _executableConfigurationViewModelsByProductId orderby ProductId.GetIndex(kvp.Key) select kvp.Value.GetConfiguration(includeItem);
        }

        public IEnumerable<ExecutableConfiguration> GetExecutableConfigurations()
        {
            return GetExecutableConfigurations(_ => true);
        }
    }
}
