/*
 * View model for one application's page, listing its most-recently-used items and the custom
 * actions that can be run on the selected item. SetProvider must be called before RebuildMruList,
 * or before the refresh-jump-list command runs, because both read the provider it stores. Items
 * from the provider are de-duplicated by path, ignoring case, and exposed through a collection
 * view whose filter hides items by state and by FilterText. Filter, option and item-state changes
 * funnel into a 100 ms dispatcher timer, so a burst of requests produces a single refresh. The
 * show-missing and show-hidden options are written back to IGlobalOptionsService whenever they
 * change here, and are read from it in OnUpdateFromGlobalOptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Data;
using Cyteno.Emaroo.Commands;
using Cyteno.Emaroo.Commands.Implementations;
using Cyteno.Emaroo.ExecutableProviders;
using Cyteno.Emaroo.Helpers;
using Cyteno.Emaroo.MruProviders;
using Cyteno.Emaroo.Services;

namespace Cyteno.Emaroo.ViewModels
{
    public class MruListPageViewModel : PageViewModel
    {
        public MruListPageViewModel(IExecutableProvider executableProvider)
            : base(executableProvider.Id, executableProvider.RawDisplayName, PageVisibility.Configurable)
        {
            _executableProvider = executableProvider;

            // The command parameter is an index into CustomActions, so a binding can run an action
            // by position.
            RunCustomActionByIndexCommand = new ActionCommand<int>
            (
                ExecuteRunCustomAction,
                CanExecuteRunCustomAction
            );

            DebugCustomActionCommand = new ActionCommand<CustomActionViewModel>
            (
                ExecuteDebugCustomAction,
                CanExecuteDebugCustomAction
            );

            // Per-item notifications allow an item whose state changes, such as one becoming
            // missing, to be filtered out without rebuilding the whole list.
            _mruItems.ItemChanged += HandleMruItemChanged;
            // The default view wraps _mruItems, so filtering and sorting act on the live
            // collection without copying it.
            MruItems = CollectionViewSource.GetDefaultView(_mruItems);
            MruItems.Filter = IsItemVisible;

            // The timer only runs on the dispatcher thread; RefreshCollectionView marshals its
            // start there.
            _collectionViewRefreshThrottleTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(100) };
            _collectionViewRefreshThrottleTimer.Tick += HandleCollectionViewRefreshThrottleTimerTick;
        }

        #region Dependency Injection

        [Import]
        public IFileIconProvider FileIconProvider { get; set; }

        [Import]
        public ICustomActionRunner CustomActionRunner { get; set; }

        [Import]
        public ICustomActionsProvider CustomActionsProvider 
        { 
            get { return _customActionsProvider; }
            // Setting the provider immediately loads the actions for this page's Id. Id is
            // assigned in the base constructor, so it is already set when the import happens.
            set
            {
                _customActionsProvider = value;

                if (_customActionsProvider != null)
                    CustomActions = _customActionsProvider.GetCustomActionsForPage(Id);
            }
        }

        [Import(typeof(ExitApplicationCommand))]
        public ICommand ExitApplicationCommand { get; set; }

        [Import]
        public ICustomActionDialogService CustomActionDialogService { get; set; }

        [Import]
        public IGlobalOptionsService GlobalOptionsService { get; set; }

        #endregion

        public bool IsExecutableAvailable()
        {
            // A missing provider is treated as a setup error and raises an exception instead of
            // returning false.
            if (ExecutableProvider == null)
                throw new NullReferenceException("ExecutableProvider not set on page \"" + Id + "\"");

            return ExecutableProvider.ExecutableAvailability == ExecutableAvailability.Available;
        }

        /// <summary>
        /// These property names are matched against MruItemViewModel by name, so renaming those
        /// properties silently breaks sorting.
        /// </summary>
        private static readonly SortDescription _FileNameSortDescription = new SortDescription("LocalNameDisplayText", ListSortDirection.Ascending);
        private static readonly SortDescription _DirectorySortDescription = new SortDescription("ParentPathDisplayText", ListSortDirection.Ascending);
        private static readonly SortDescription _KindSortDescription = new SortDescription("Kind", ListSortDirection.Descending);

        private readonly EnhancedObservableCollection<MruItemViewModel> _mruItems = new EnhancedObservableCollection<MruItemViewModel>();
        private readonly object _collectionViewRefreshLock = new object();

        /// <summary>
        /// Comparer used to match two MRU items for equality
        /// </summary>
        private static readonly DistinctMruItemsComparer s_distinctMruItemsComparer = new DistinctMruItemsComparer();

        #region DistinctMruItemsComparer Class

        /// <summary>
        /// Two items count as duplicates when their full paths match, ignoring case. The hash is
        /// taken over the lower-cased path so that paths which compare equal also hash alike.
        /// </summary>
        private class DistinctMruItemsComparer : IEqualityComparer<MruItemViewModel>
        {
            public bool Equals(MruItemViewModel x, MruItemViewModel y)
            {
                return String.Equals(x.FullItemPath, y.FullItemPath, StringComparison.OrdinalIgnoreCase);
            }

            public int GetHashCode(MruItemViewModel instance)
            {
                // If we do not convert a string to lower case, hash function will use
                // case sensitive character values from the string.

                return instance.FullItemPath.ToLowerInvariant().GetHashCode();
            }
        }

        #endregion


        /// <summary>
        /// Gets a collection view for the list of all items in the most recently used list.
        /// </summary>
        /// <remarks>
        /// Although this property is used as if it were a collection, it is actually represented as
        /// an ICollectionView (e.g. ListCollectionView) for which SortDescriptions, Filtering, etc.
        /// calls are supported.
        /// </remarks>
        public ICollectionView MruItems
        {
            get { return _collectionView; }
            set { SetValue(ref _collectionView, value); }
        }

        [Import(typeof(OpenSelectedFileDispatcherCommand))]
        public ICommand OpenSelectedFileDispatcherCommand
        {
            get { return _openSelectedFileDispatcherCommand; }
            set { SetValue(ref _openSelectedFileDispatcherCommand, value); }
        }

        public MruItemKind ItemKind
        {
            get { return _itemKind; }
            set { SetValue(ref _itemKind, value); }
        }

        /// <summary>
        /// Subscribes to setup-state changes so that the list rebuilds whenever the provider
        /// finishes or restarts setup, and it also builds the list once right away.
        /// </summary>
        public void SetProvider(IMruProvider mruProvider)
        {
            _mruProvider = mruProvider;

            ItemKind = _mruProvider.ItemKind;
            IsSetupComplete = _mruProvider.IsSetupComplete;
            _mruProvider.IsSetupCompleteChanged += HandleIsSetupCompleteChanged;

            RebuildMruList();
        }

        #region Commands

        /// <summary>
        /// The refresh is offered only when navigation to this page is possible, meaning the page
        /// is visible and not already current.
        /// </summary>
        private bool CanExecuteRefreshJumpListInfoCommand() => GotoPageCommand?.CanExecute(null) ?? false;

        private void ExecuteRefreshJumpListInfoCommand()
        {
            if (!UserConfirmationService.Confirm("Emaroo will start " + ApplicationName + " to find out\nwhere the \"most recently used\" list is stored.\n(Please do not close the window that will appear)\n\nDo you want to proceed?"))
                return;

            // After confirmation the provider is marked as not set up, the page is brought to the
            // front, and setup runs again. CompleteSetupCommand is not null here because this
            // command is only created while it is set.
            _mruProvider.IsSetupComplete = false;

            PageSelectionService.GotoPage(Id);
            CompleteSetupCommand.Execute();
        }

        #endregion

        private void HandleIsSetupCompleteChanged(object sender, EventArgs e)
        {
            IsSetupComplete = _mruProvider.IsSetupComplete;
            RebuildMruList();
        }

        /// <summary>
        /// Distinct keeps the first occurrence of each path, in provider order. The flag stops
        /// HandleMruItemChanged from scheduling refreshes while the items are replaced, and the
        /// finally block clears it even if the provider throws. The first item of the full list is
        /// selected, which may be one the filter hides; an empty list selects null.
        /// </summary>
        public void RebuildMruList()
        {
            try
            {
                _rebuildingMruList = true;

                var distinctItems = _mruProvider.GetMruItems().Distinct(s_distinctMruItemsComparer);
                _mruItems.ReplaceAllItems(distinctItems);

                SelectedMruItem = _mruItems.Count > 0 ? _mruItems[0] : null;
            }
            finally
            {
                _rebuildingMruList = false;
            }
        }

        private void HandleMruItemChanged(object sender, ItemChangedEventArgs<MruItemViewModel> e)
        {
            if (_rebuildingMruList)
                return;

            // Only an ItemState change that makes the item invisible triggers a refresh. A change
            // that would make a hidden item visible waits for the next refresh from another cause.
            if (e.PropertyName == "ItemState" && !IsVisibleByItemState(e.Item))
                RefreshCollectionView();
        }
        
        /// <summary>
        /// Anything other than an MruItemViewModel is hidden. An item is shown only if its state
        /// allows it and either its name or its parent path matches the filter.
        /// </summary>
        private bool IsItemVisible(object item)
        {
            var mruItem = item as MruItemViewModel;
            if (mruItem == null)
                return false;
            
            if (!IsVisibleByItemState(mruItem))
                return false;

            return IsFilterMatch(mruItem.LocalNameDisplayText)
                || IsFilterMatch(mruItem.ParentPathDisplayText);
        }

        private bool IsVisibleByItemState(MruItemViewModel mruItem)
        {
            // URI items are never hidden as missing. The hidden-item check applies to every item.
            if (!ShowMissingItems && !mruItem.IsUri
                && mruItem.ItemState == FileSystemItemState.NotFound)
            {
                return false;
            }

            if (!ShowHiddenItems && mruItem.ItemState == FileSystemItemState.ExistsButIsHidden)
                return false;
            
            return true;
        }

        private bool IsFilterMatch(string text)
        {
            // Empty text never matches, so an item whose name and parent path are both empty stays
            // hidden even when there is no filter.
            if (String.IsNullOrEmpty(text))
                return false;
            
            // An empty filter accepts any non-empty text.
            if (String.IsNullOrEmpty(FilterText))
                return true;

            return TextSearch.IsMatch(text, FilterText, TextSearchType.AutoWildcards);
        }

        public string FilterText
        {
            get { return _filterText; }
            set
            {
                // Every change to the filter schedules a throttled refresh.
                SetValue(ref _filterText, value, RefreshCollectionView);
            }
        }

        /// <summary>
        /// The lock and the pending flag collapse repeated requests into one. When the filter is
        /// typed as "a", "ab", "abc" within 100 ms, only the first call starts the timer, and the
        /// single refresh that follows uses "abc". Requests are dropped entirely while
        /// OnUpdateFromGlobalOptions has refreshing blocked.
        /// </summary>
        private void RefreshCollectionView()
        {
            lock (_collectionViewRefreshLock)
            {
                if (_blockCollectionViewRefresh || _collectionViewRefreshUpcoming)
                    return;

                _collectionViewRefreshUpcoming = true;
            }

            // Invoke runs the timer start on the UI dispatcher, because the DispatcherTimer
            // belongs to that thread and a request may come from another one.
            App.Current.Dispatcher.Invoke(
                new Action(() =>
                {
                    lock (_collectionViewRefreshLock)
                    {
                        _collectionViewRefreshThrottleTimer.Start();
                    }
                }));
        }

        private void HandleCollectionViewRefreshThrottleTimerTick(object sender, EventArgs e)
        {
            // Stopping first makes each scheduled refresh tick only once. The pending flag is
            // cleared before refreshing so that a request arriving during the refresh schedules a
            // new one.
            _collectionViewRefreshThrottleTimer.Stop();

            lock (_collectionViewRefreshLock)
                _collectionViewRefreshUpcoming = false;

            PerformCollectionViewRefresh();
        }

        private void PerformCollectionViewRefresh()
        {
            // Sorting is applied only while a filter is active; with no filter the view keeps the
            // provider's order. Mixed lists sort by Kind descending, then by directory, then by
            // file name. Any other ItemKind throws.
            _collectionView.SortDescriptions.Clear();

            if (!String.IsNullOrEmpty(_filterText))
            {
                switch (ItemKind)
                {
                    case MruItemKind.File:
                        _collectionView.SortDescriptions.Add(_FileNameSortDescription);
                        _collectionView.SortDescriptions.Add(_DirectorySortDescription);
                        break;
                    
                    case MruItemKind.Directory:
                        _collectionView.SortDescriptions.Add(_DirectorySortDescription);
                        break;
              
                    case MruItemKind.Mixed:
                        _collectionView.SortDescriptions.Add(_KindSortDescription);
                        _collectionView.SortDescriptions.Add(_DirectorySortDescription);
                        _collectionView.SortDescriptions.Add(_FileNameSortDescription);
                        break;
                    
                    default:
                        throw new InvalidOperationException(String.Format("Unsupported item kind {0}", ItemKind));
                }
            }

            _collectionView.Refresh();
        }

        /// <summary>
        /// Gets the executable extension
        /// </summary>
        public IExecutableProvider ExecutableProvider
        {
            get { return _executableProvider; }
            set { SetValue(ref _executableProvider, value); }
        }

        /// <summary>
        /// Gets or sets the selected MRU item
        /// </summary>
        public MruItemViewModel SelectedMruItem
        {
            get { return _selectedMruItem; }
            
            set
            {
                // Re-evaluating command availability is needed because the custom action commands'
                // CanExecute depends on the selected item.
                SetValue(ref _selectedMruItem, value, () => CommandManager.InvalidateRequerySuggested());
            }
        }

        /// <summary>
        /// Gets or sets a values indicating whether missing items shall be shown or not
        /// </summary>
        public bool ShowMissingItems
        {
            get { return _showMissingItems; }
            set { SetValue(ref _showMissingItems, value, HandleShowMissingItemsChanged); }
        }

        /// <summary>
        /// The option is written back to the global service before the throttled refresh is
        /// scheduled.
        /// </summary>
        private void HandleShowMissingItemsChanged()
        {
            GlobalOptionsService.ShowMissingItems = ShowMissingItems;
            RefreshCollectionView();
        }

        /// <summary>
        /// Gets or sets a values indicating whether hidden items shall be shown or not
        /// </summary>
        public bool ShowHiddenItems
        {
            get { return _showHiddenItems; }
            set { SetValue(ref _showHiddenItems, value, HandleShowHiddenItemsChanged); }
        }

        private void HandleShowHiddenItemsChanged()
        {
            GlobalOptionsService.ShowHiddenItems = ShowHiddenItems;
            RefreshCollectionView();
        }

        /// <summary>
        /// Gets or sets the value indicating whether the application has been initialized or not
        /// </summary>
        public bool IsSetupComplete
        {
            get { return _isInitialized; }
            set { SetValue(ref _isInitialized, value); }
        }

        /// <summary>
        /// Gets or sets the command used to complete application initialization
        /// </summary>
        public CompleteSetupCommand CompleteSetupCommand
        {
            get { return _completeSetupCommand; }
            set { SetValue(ref _completeSetupCommand, value, HandleCompleteSetupCommandChanged); }
        }

        /// <summary>
        /// Creates the RefreshJumpListInfo command
        /// </summary>
        private void HandleCompleteSetupCommandChanged()
        {
            // The refresh command exists only while CompleteSetupCommand is set, because executing
            // it calls that command.
            RefreshJumpListInfoCommand = (CompleteSetupCommand != null) 
                ? new ActionCommand(ExecuteRefreshJumpListInfoCommand, CanExecuteRefreshJumpListInfoCommand) 
                : null;
        }

        protected override void OnUpdateFromGlobalOptions()
        {
            // Both setters write back to the global service and schedule refreshes. Blocking
            // refreshes here prevents two throttled refreshes; instead, a single immediate refresh
            // runs, and only if either value actually differed before assignment. The finally
            // block performs this refresh and lifts the block even when an exception occurs.
            var hasValuesChanged = false;

            base.OnUpdateFromGlobalOptions();
            
            try
            {
                _blockCollectionViewRefresh = true;

                hasValuesChanged |= ShowHiddenItems != GlobalOptionsService.ShowHiddenItems;
                ShowHiddenItems = GlobalOptionsService.ShowHiddenItems;

                hasValuesChanged |= ShowMissingItems != GlobalOptionsService.ShowMissingItems;
                ShowMissingItems = GlobalOptionsService.ShowMissingItems;
            }
            finally
            {
                if (hasValuesChanged)
                    PerformCollectionViewRefresh();

                _blockCollectionViewRefresh = false;
            }
        }

        public EnhancedObservableCollection<CustomActionViewModel> CustomActions
        {
            get { return _customActions; }
            // Moves the change subscription from the old collection to the new one. The new
            // collection is numbered before it is subscribed.
            private set
            {
                if (_customActions != null)
                    _customActions.CollectionChanged -= HandleCustomActionsChanged;

                _customActions = value;

                if (_customActions != null)
                {
                    UpdateCustomActionsIndeces();
                    _customActions.CollectionChanged += HandleCustomActionsChanged;
                }
            }
        }

        private void HandleCustomActionsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Removed or replaced actions lose their Index and ProductId so that they no longer
            // point at this page, and the remaining actions are renumbered. Removing B from [A, B,
            // C] clears B and moves C from index 2 to index 1.
            if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace)
            {
                if (e.OldItems != null)
                {
                    foreach (CustomActionViewModel entry in e.OldItems)
                    {
                        entry.Index = null;
                        entry.ProductId = null;
                    }
                }
            }

            UpdateCustomActionsIndeces();
        }

        /// <summary>
        /// Requires CustomActions to be non-null. Both callers only reach this while a collection
        /// is set.
        /// </summary>
        private void UpdateCustomActionsIndeces()
        {
            // Every action gets its current position as Index and this page's Id as ProductId.
            var count = CustomActions.Count;

            for (var index = 0; index < count; index++)
            {
                var customAction = CustomActions[index];
                customAction.Index = index;
                customAction.ProductId = this.Id;
            }
        }

        public ICommand RunCustomActionByIndexCommand { get; }

        /// <summary>
        /// The availability check is repeated so that an out-of-range index or an action that
        /// cannot run is ignored instead of throwing. When Run reports false the window stays open.
        /// </summary>
        private void ExecuteRunCustomAction(int index)
        {
            if (CanExecuteRunCustomAction(index) == false)
                return;

            var customAction = CustomActions[index];

            if (CustomActionRunner.Run(customAction, ExecutableProvider, SelectedMruItem) == false)
                return;

            // Exit application if custom action does not want to keep window open.

            if (customAction.KeepWindowOpen == false)
                ExitApplicationCommand.Execute(null);
        }

        private bool CanExecuteRunCustomAction(int index)
        {
            // The index is range-checked before indexing, so an index beyond the current list
            // simply disables the command.
            if (index < 0 || index >= CustomActions.Count)
                return false;

            var customAction = CustomActions[index];
            return CustomActionRunner.CanRun(customAction, ExecutableProvider, SelectedMruItem);
        }

        public ICommand DebugCustomActionCommand { get; }

        /// <summary>
        /// Follows the same flow as running an action by index, but takes the action itself and
        /// runs it through Debug.
        /// </summary>
        private void ExecuteDebugCustomAction(CustomActionViewModel customAction)
        {
            if (CanExecuteDebugCustomAction(customAction) == false)
                return;

            if (CustomActionRunner.Debug(customAction, ExecutableProvider, SelectedMruItem) == false)
                return;

            // Exit application if custom action does not want to keep window open.

            if (customAction.KeepWindowOpen == false)
                ExitApplicationCommand.Execute(null);
        }
        /// <summary>
        /// Debug availability uses the same CanRun test as a normal run.
        /// </summary>
        private bool CanExecuteDebugCustomAction(CustomActionViewModel customAction) =>
            CustomActionRunner.CanRun(customAction, ExecutableProvider, SelectedMruItem);

        private IExecutableProvider _executableProvider;
        private MruItemViewModel _selectedMruItem;
        private ICommand _openSelectedFileDispatcherCommand;
        private ICollectionView _collectionView;
        private string _filterText;
        private readonly DispatcherTimer _collectionViewRefreshThrottleTimer;
        /// <summary>
        /// Set only while OnUpdateFromGlobalOptions applies options; RefreshCollectionView ignores
        /// requests while it is true.
        /// </summary>
        private bool _blockCollectionViewRefresh;
        private MruItemKind _itemKind;
        private IMruProvider _mruProvider;
        private ICustomActionsProvider _customActionsProvider;
        private bool _rebuildingMruList;
        /// <summary>
        /// Read and written only under _collectionViewRefreshLock; true from the moment a refresh
        /// is scheduled until the timer ticks.
        /// </summary>
        private bool _collectionViewRefreshUpcoming;
        private bool _showMissingItems;
        private bool _showHiddenItems;
        private bool _isInitialized;
        private CompleteSetupCommand _completeSetupCommand;
        private EnhancedObservableCollection<CustomActionViewModel> _customActions;
    }
}
