/*
 * Supplies the custom actions of each page and the executable configurations, and takes a new
 * custom action configuration; one overload filters configurations with a predicate.
 */
using System;
using System.Collections.Generic;
using Cyteno.Emaroo.Configuration;
using Cyteno.Emaroo.ViewModels;

namespace Cyteno.Emaroo.Services
{
    public interface ICustomActionsProvider
    {
        EnhancedObservableCollection<CustomActionViewModel> GetCustomActionsForPage(string pageId);

        void SetCustomActionConfiguration(ConfigurationSettings configuration);

        IEnumerable<ExecutableConfigurationViewModel> GetExecutableConfigurationViewModels();

        IEnumerable<ExecutableConfiguration> GetExecutableConfigurations(Func<object, bool> includeItem);

        IEnumerable<ExecutableConfiguration> GetExecutableConfigurations();
    }
}
