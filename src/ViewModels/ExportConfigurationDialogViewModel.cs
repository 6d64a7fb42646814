/*
 * Builds a checkbox tree that lets the user choose which hidden applications and custom actions to
 * export, then turns the checked nodes into an item filter. Initialize reads the imported
 * providers and appends two root groups, "Hidden Applications" and "Custom Actions", to
 * ConfigurationTreeRootNodes. Each application node wraps its page, or a placeholder when no page
 * is found. GetItemFilter walks the whole tree once and captures the checked items in a set used
 * by the returned predicate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Cyteno.Emaroo.Configuration;
using Cyteno.Emaroo.Services;

namespace Cyteno.Emaroo.ViewModels
{
    public class ExportConfigurationDialogViewModel : ViewModel
    {
        /// <summary>
        /// These imports must be satisfied before Initialize runs, because Initialize calls both
        /// providers.
        /// </summary>
        [Import]
        public IPageCollectionProvider PageCollectionProvider { get; set; }

        [Import]
        public ICustomActionsProvider CustomActionsProvider { get; set; }

        [Import]
        public IConfigurationService ConfigurationService { get; set; }

        public ExportConfigurationDialogViewModel()
        {
            ConfigurationTreeRootNodes = new EnhancedObservableCollection<CheckBoxTreeViewNodeViewModel>();
        }

        /// <summary>
        /// Each call appends two more root nodes and never clears the collection.
        /// </summary>
        public void Initialize(ConfigurationSettings configuration)
        {
            var hiddenExecutablesNode = new CheckBoxTreeViewNodeViewModel(new ConfigurationTreeGroupViewModel("Hidden Applications"), isChecked: true, isVisible: true, isExpanded: false);
            var hiddenExecutablesNodes = configuration.HiddenExecutables.Select(hiddenExecutable => CreateHiddenExecutableNode(hiddenExecutable));
            hiddenExecutablesNode.Children.AddRange(hiddenExecutablesNodes);
            // An empty group is disabled and unchecked, so it adds nothing to the filter.
            var hiddenExecutablesNodeEnabled = hiddenExecutablesNode.Children.Count > 0;
            hiddenExecutablesNode.IsEnabled = hiddenExecutablesNodeEnabled;
            hiddenExecutablesNode.IsChecked = hiddenExecutablesNodeEnabled;
            ConfigurationTreeRootNodes.Add(hiddenExecutablesNode);

            // Applications with no custom actions yield null and are dropped. The query is
            // deferred and runs when AddRange enumerates it.
            var customActionNodes = CustomActionsProvider.GetExecutableConfigurationViewModels().Select(executableConfigurationViewModel => CreateCustomActionsExecutableNode(executableConfigurationViewModel)).Where(node => node != null);

            var customActionsNode = new CheckBoxTreeViewNodeViewModel(new ConfigurationTreeGroupViewModel("Custom Actions"), isChecked: true, isVisible: true, isExpanded: false);
            customActionsNode.Children.AddRange(customActionNodes);
            customActionsNode.IsEnabled = customActionsNode.Children.Any(node => node.IsEnabled);
            var isChecked = GetAggregatedCheckedState(customActionsNode.Children);
            customActionsNode.IsChecked = isChecked;
            // Expanded when the aggregated state is checked or partial.
            customActionsNode.IsExpanded = isChecked != false;
            ConfigurationTreeRootNodes.Add(customActionsNode);
        }

        private static bool? GetAggregatedCheckedState(IEnumerable<CheckBoxTreeViewNodeViewModel> nodes)
        {
            bool atLeastOneChecked = false;
            bool atLeastOneUnchecked = false;
            // Children whose IsChecked is null count as neither checked nor unchecked.
            foreach (var node in nodes)
            {
                if (node.IsChecked == true)
                    atLeastOneChecked = true;
                if (node.IsChecked == false)
                    atLeastOneUnchecked = true;
            }

            // For [true, false] the result is null (partial), for [true, null] it is true, and for
            // an empty list it is false.
            return (atLeastOneChecked && atLeastOneUnchecked) ? null : (bool?) atLeastOneChecked;
        }

        private CheckBoxTreeViewNodeViewModel CreateHiddenExecutableNode(HiddenExecutableConfiguration hiddenExecutable)
        {
            object pageOrPlaceholder = PageCollectionProvider.GetPage(hiddenExecutable.Id);
            if (pageOrPlaceholder == null)
            {
                // Used when the page provider has no page for this Id, so the entry still shows up
                // under its display name.
                pageOrPlaceholder = new UnavailableApplicationPlaceholderViewModel(hiddenExecutable.DisplayName);
            }
            return new CheckBoxTreeViewNodeViewModel(pageOrPlaceholder, isChecked: true, isVisible: false, isExpanded: false);
        }

        private CheckBoxTreeViewNodeViewModel CreateCustomActionsExecutableNode(ExecutableConfigurationViewModel executableConfigurationOfPage)
        {
            object pageOrPlaceholder = PageCollectionProvider.GetPage(executableConfigurationOfPage.PageId);
            if (pageOrPlaceholder == null)
            {
                pageOrPlaceholder = new UnavailableApplicationPlaceholderViewModel(executableConfigurationOfPage.DisplayName);
            }
            var node = new CheckBoxTreeViewNodeViewModel(pageOrPlaceholder, isChecked: true, isExpanded: false, isVisible: false);
            var childNodes = executableConfigurationOfPage.CustomActions.Select(customAction => new CheckBoxTreeViewNodeViewModel(customAction, isChecked: true, isVisible: true, isExpanded: false));
            node.Children.AddRange(childNodes);

            // Returning null removes this application from the tree in Initialize.
            if (node.Children.Count == 0)
                return null;

            node.IsChecked = true;
            node.IsEnabled = true;
            node.IsExpanded = true;

            return node;
        }

        public EnhancedObservableCollection<CheckBoxTreeViewNodeViewModel> ConfigurationTreeRootNodes { get; }

        public Func<object, bool> GetItemFilter()
        {
            // Built once per call, so later checkbox changes do not affect a filter already
            // returned.
            var includedItems = new HashSet<object>();
            foreach (var checkBoxTreeViewNodeViewModel in ConfigurationTreeRootNodes)
            {
                CollectCheckedNodes(checkBoxTreeViewNodeViewModel, includedItems);
            }

            return item => includedItems.Contains(item);
        }

        private static void CollectCheckedNodes(CheckBoxTreeViewNodeViewModel node, HashSet<object> includedItems)
        {
            // Partially checked nodes (null) are not added, but their children are still visited,
            // and checked group nodes add their group view model to the set as well.
            if (node.IsChecked == true)
                includedItems.Add(node.Item);
            foreach (var childNode in node.Children)
            {
                CollectCheckedNodes(childNode, includedItems);
            }
        }
    }
}
