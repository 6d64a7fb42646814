/*
 * Hosts the pages as tabs and wires the window to the services and commands that composition sets
 * on its imported properties. HandleLoaded builds one tab per page, selects the current page's
 * tab, and only then subscribes to both sides, so from then on the page selection service and the
 * tab control mirror each other. Keys reach commands through the key bindings and through
 * HandlePreviewKeyDown. The MRU list's context menu is rebuilt from its page each time it opens. A
 * message hook forwards clipboard changes to ClipboardAccessAdmin, and the configuration is saved
 * whenever the window closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using Cyteno.Emaroo.Commands;
using Cyteno.Emaroo.Commands.Implementations;
using Cyteno.Emaroo.Helpers;
using Cyteno.Emaroo.Services;
using Cyteno.Emaroo.ViewModels;

namespace Cyteno.Emaroo
{
    /// <summary>
    /// The main window: one tab per page of the page collection, kept in step with the page
    /// selection service both ways. The pages are built when the window has loaded, so that the
    /// dispatcher, which the lists need, is running.
    /// </summary>
    [Export(typeof(MainWindow))]
    [Export(typeof(IMainWindowProvider))]
    public partial class MainWindow : Window, IMainWindowProvider
    {
        /// <summary>
        /// The message Windows sends, when the clipboard content changes, to each window registered
        /// through AddClipboardFormatListener.
        /// </summary>
        private const int WM_CLIPBOARDUPDATE = 0x031D;

        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool AddClipboardFormatListener(IntPtr hwnd);

        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The explicit implementation gives the window to anyone importing IMainWindowProvider
        /// without adding a public MainWindow member to the class.
        /// </summary>
        Window IMainWindowProvider.MainWindow => this;

        #region Imports

        [Import]
        public IPageCollectionProvider PageCollectionProvider { get; set; }

        [Import]
        public IPageSelectionService PageSelectionService { get; set; }

        [Import]
        public IConfigurationService ConfigurationService { get; set; }

        [Import]
        public IClipboardAccessAdmin ClipboardAccessAdmin { get; set; }

        [Import(typeof(OpenSelectedFileDispatcherCommand))]
        public ICommand OpenSelectedFileDispatcherCommand { get; set; }

        [Import(typeof(OpenSelectedItemAsAdministratorCommand))]
        public ICommand OpenSelectedItemAsAdministratorCommand { get; set; }

        [Import(typeof(OpenSelectedItemInTextEditorCommand))]
        public ICommand OpenSelectedItemInTextEditorCommand { get; set; }

        [Import(typeof(OpenSelectedItemLocationInExplorerCommand))]
        public ICommand OpenSelectedItemLocationInExplorerCommand { get; set; }

        [Import(typeof(SelectAndShellExecuteFileCommand))]
        public ICommand SelectAndShellExecuteFileCommand { get; set; }

        [Import(typeof(RunCustomActionByIndexCommand))]
        public ICommand RunCustomActionByIndexCommand { get; set; }

        [Import(typeof(DebugCustomActionCommand))]
        public ICommand DebugCustomActionCommand { get; set; }

        [Import(typeof(CopySelectedItemCommand))]
        public ICommand CopySelectedItemCommand { get; set; }

        [Import(typeof(CopyParentOfSelectedItemCommand))]
        public ICommand CopyParentOfSelectedItemCommand { get; set; }

        [Import(typeof(AddAlwaysOpenAsAdminMarkerCommand))]
        public ICommand AddAlwaysOpenAsAdminMarkerCommand { get; set; }

        [Import(typeof(RemoveAlwaysOpenAsAdminMarkerCommand))]
        public ICommand RemoveAlwaysOpenAsAdminMarkerCommand { get; set; }

        [Import(typeof(AddHideInListMarkerCommand))]
        public ICommand AddHideInListMarkerCommand { get; set; }

        [Import(typeof(RemoveHideInListMarkerCommand))]
        public ICommand RemoveHideInListMarkerCommand { get; set; }

        [Import(typeof(StartExecutableCommand))]
        public ICommand StartExecutableCommand { get; set; }

        [Import(typeof(StartExecutableAsAdministratorCommand))]
        public ICommand StartExecutableAsAdministratorCommand { get; set; }

        [Import(typeof(OpenExecutableLocationInExplorerCommand))]
        public ICommand OpenExecutableLocationInExplorerCommand { get; set; }

        [Import(typeof(RefreshCurrentMruListCommand))]
        public ICommand RefreshCurrentMruListCommand { get; set; }

        [Import(typeof(HideCurrentPageCommand))]
        public ICommand HideCurrentPageCommand { get; set; }

        [Import(typeof(ShowHelpCommand))]
        public ICommand ShowHelpCommand { get; set; }

        [Import(typeof(GotoNextPageCommand))]
        public ICommand GotoNextPageCommand { get; set; }

        [Import(typeof(GotoPreviousPageCommand))]
        public ICommand GotoPreviousPageCommand { get; set; }

        [Import(typeof(ExitApplicationCommand))]
        public ICommand ExitApplicationCommand { get; set; }

        #endregion

        #region Window

        /// <summary>
        /// The window handle exists only from this point on, so neither the hook nor the listener
        /// could be set up in the constructor.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // The clipboard access hears of changes made by other programs through this window.
            var handle = new WindowInteropHelper(this).Handle;
            HwndSource.FromHwnd(handle).AddHook(HandleWindowMessage);
            AddClipboardFormatListener(handle);
        }

        /// <summary>
        /// Returns zero and leaves handled false, so every message, the clipboard one included,
        /// still gets its normal processing.
        /// </summary>
        private IntPtr HandleWindowMessage(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_CLIPBOARDUPDATE)
            {
                ClipboardAccessAdmin.RaiseClipboardChangedExternally();
            }

            return IntPtr.Zero;
        }

        private void HandleLoaded(object sender, RoutedEventArgs e)
        {
            // FindResource throws when no resource with this key can be found, so the tab style
            // must be defined where the window can reach it.
            var tabItemStyle = (Style)FindResource("PageTabItemStyle");
            foreach (var page in PageCollectionProvider.Pages)
            {
                // Each page has a view of its own, so switching tabs never hands one page's view
                // (and its selection) over to another page.
                PageTabControl.Items.Add(new TabItem
                {
                    Style = tabItemStyle,
                    DataContext = page,
                    Header = page,
                    Content = new ContentControl { Content = page, Focusable = false }
                });
            }

            // Order matters here. Adding tabs may select the first one, and this call selects
            // another; with the SelectionChanged handler already attached, either would call
            // GotoPage. Subscribing afterwards leaves the service's current page untouched at
            // startup.
            SelectTab(PageSelectionService.CurrentPage);
            PageSelectionService.CurrentPageChanged += HandleCurrentPageChanged;
            PageTabControl.SelectionChanged += HandlePageTabControlSelectionChanged;

            // The bindings are made here, not in the constructor, because imported properties are
            // set only after the window has been constructed.
            AddKeyBindings();
        }

        protected override void OnClosed(EventArgs e)
        {
            // Saved on every close, including one not caused by the exit command.
            ConfigurationService.Save();
            base.OnClosed(e);
        }

        #endregion

        #region Pages

        private void HandleCurrentPageChanged(object sender, PageChangedEventArgs e)
        {
            // A page change made elsewhere, e.g. by GotoNextPageCommand, moves the tab. Selecting
            // the tab raises SelectionChanged, which calls GotoPage again with the id of the page
            // that is already current.
            SelectTab(e.NewPage);
        }

        private void SelectTab(PageViewModel page)
        {
            // Tabs are matched to the page object by reference. A page that has no tab leaves no
            // tab selected.
            PageTabControl.SelectedItem = PageTabControl.Items.Cast<TabItem>().FirstOrDefault(tabItem => tabItem.DataContext == page);
        }

        private void HandlePageTabControlSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The lists inside the pages raise SelectionChanged too; only the tab control's own
            // selection is a page change.
            if (e.OriginalSource != PageTabControl)
            {
                return;
            }

            if ((PageTabControl.SelectedItem as TabItem)?.DataContext is PageViewModel page)
            {
                // The id is what the service is given, so the service itself resolves the page.
                PageSelectionService.GotoPage(page.Id);
            }
        }

        private void HandleFilterTextBoxLoaded(object sender, RoutedEventArgs e)
        {
            // Typing filters the list as soon as an MRU list page is shown.
            Keyboard.Focus((IInputElement)sender);
        }

        private void HandleMruItemDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only the left button opens, and only when the dispatcher allows it; on a page
            // without an available executable a double click does nothing.
            if (e.ChangedButton == MouseButton.Left && OpenSelectedFileDispatcherCommand.CanExecute(null))
            {
                OpenSelectedFileDispatcherCommand.Execute(null);
            }
        }

        private void HandleCustomActionDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The cast throws for any sender other than a ListBoxItem. The owning list's
            // DataContext supplies the config page, and the item's own DataContext supplies the
            // action, which may be null.
            var listBoxItem = (ListBoxItem)sender;
            var configPage = ItemsControl.ItemsControlFromItemContainer(listBoxItem)?.DataContext as ConfigPageViewModel;
            var customAction = listBoxItem.DataContext as CustomActionViewModel;
            if (e.ChangedButton == MouseButton.Left && configPage != null && configPage.SelectAndEditCustomActionCommand.CanExecute(customAction))
            {
                configPage.SelectAndEditCustomActionCommand.Execute(customAction);
            }
        }

        #endregion

        #region Keys

        /// <summary>
        /// Enter opens the selected item, Ctrl+1 to Ctrl+9 and Ctrl+0 run the first ten custom
        /// actions, F1 shows the help, F5 refreshes the list, Escape exits. The plain digits (outside
        /// a text box), Ctrl+Tab and Ctrl+Shift+Tab are handled in HandlePreviewKeyDown.
        /// </summary>
        private void AddKeyBindings()
        {
            // A KeyBinding runs its command only when CanExecute is true, so for example Enter
            // without a selection does nothing.
            InputBindings.Add(new KeyBinding(OpenSelectedFileDispatcherCommand, Key.Enter, ModifierKeys.None));
            InputBindings.Add(new KeyBinding(ExitApplicationCommand, Key.Escape, ModifierKeys.None));
            InputBindings.Add(new KeyBinding(ShowHelpCommand, Key.F1, ModifierKeys.None));
            InputBindings.Add(new KeyBinding(RefreshCurrentMruListCommand, Key.F5, ModifierKeys.None));

            // Each binding carries its index as parameter, the same one that the plain digit keys
            // and the context menu pass.
            for (var index = 0; index < 10; index++)
            {
                InputBindings.Add(new KeyBinding(RunCustomActionByIndexCommand, GetCustomActionKey(index), ModifierKeys.Control) { CommandParameter = index });
            }
        }

        private static Key GetCustomActionKey(int index)
        {
            // Maps D1 to D9 and then D0, following the top row: index 3 gives Key.D4 and index 9
            // gives Key.D0. This relies on D0 to D9 being consecutive values of Key.
            return index < 9 ? Key.D1 + index : Key.D0;
        }

        /// <summary>
        /// 0 for the key 1, ..., 9 for the key 0, on the main keys and the number pad; -1 for other keys.
        /// </summary>
        private static int GetCustomActionIndex(Key key)
        {
            if (key >= Key.D0 && key <= Key.D9)
            {
                // Adding 9 and taking the remainder by 10 maps key 1 to 0 and key 0 to 9: for D1,
                // (1 + 9) % 10 = 0; for D0, (0 + 9) % 10 = 9.
                return (key - Key.D0 + 9) % 10;
            }

            if (key >= Key.NumPad0 && key <= Key.NumPad9)
            {
                return (key - Key.NumPad0 + 9) % 10;
            }

            return -1;
        }

        private static string GetCustomActionInputGestureText(int index)
        {
            // Index 0 gives "Ctrl+1" and index 9 gives "Ctrl+0". Actions from the eleventh on have
            // no shortcut, so they get no text.
            return index < 10 ? "Ctrl+" + ((index + 1) % 10) : null;
        }

        /// <summary>
        /// The tab control and the text boxes take Ctrl+Tab for themselves, so the page keys are
        /// handled before the key reaches them.
        /// </summary>
        private void HandlePreviewKeyDown(object sender, KeyEventArgs e)
        {
            // A digit typed outside a text box runs the custom action of its number, 1 the first.
            var customActionIndex = GetCustomActionIndex(e.Key);
            // Any modifier, Shift included, lets the digit pass on: Ctrl plus a digit reaches the
            // key bindings, and Shift plus a digit reaches normal input. Text boxes keep their
            // digits for typing.
            if (customActionIndex >= 0 && Keyboard.Modifiers == ModifierKeys.None && !(Keyboard.FocusedElement is TextBox))
            {
                if (RunCustomActionByIndexCommand.CanExecute(customActionIndex))
                {
                    RunCustomActionByIndexCommand.Execute(customActionIndex);
                }

                // The digit is consumed even when no action runs, so it never reaches any other
                // element.
                e.Handled = true;
                return;
            }

            // Only the Control bit is tested, so other modifiers held together with Ctrl do not
            // stop the page switch.
            if (e.Key != Key.Tab || (Keyboard.Modifiers & ModifierKeys.Control) == 0)
            {
                return;
            }

            var command = (Keyboard.Modifiers & ModifierKeys.Shift) != 0 ? GotoPreviousPageCommand : GotoNextPageCommand;
            if (command.CanExecute(null))
            {
                command.Execute(null);
            }

            // Marked handled even when the command is disabled, so the tab control and text boxes
            // never receive Ctrl+Tab.
            e.Handled = true;
        }

        #endregion

        #region Context menu

        private void HandleMruListContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var listBox = (FrameworkElement)sender;
            var page = listBox.DataContext as MruListPageViewModel;
            // Without a selected item the menu is not shown at all, because marking the event
            // handled cancels it.
            if (page?.SelectedMruItem == null)
            {
                e.Handled = true;
                return;
            }

            // The items are rebuilt on every opening, so the application name and the custom
            // actions always match the page the list belongs to. No handleClick is passed, because
            // every leaf entry here has a command.
            listBox.ContextMenu.Items.Clear();
            foreach (var menuItem in ContextMenuHelper.CreateMenuItems(GetMruItemContextMenuItems(page)))
            {
                listBox.ContextMenu.Items.Add(menuItem);
            }
        }

        /// <summary>
        /// The menu of the selected item of an MRU list page; a batch is a group of entries
        /// between separators.
        /// </summary>
        private IEnumerable<ContextMenuItemInfo> GetMruItemContextMenuItems(MruListPageViewModel page)
        {
            // Entries are always listed, whatever their state. A MenuItem bound to a command is
            // disabled while CanExecute is false, so, for example, the entry that removes the
            // administrator mark stays greyed out unless a removable marker file exists.
            var menuItems = new List<ContextMenuItemInfo>
            {
                new ContextMenuItemInfo("Open", OpenSelectedFileDispatcherCommand) { IsDefault = true, InputGestureText = "Enter" },
                new ContextMenuItemInfo("Open as administrator", OpenSelectedItemAsAdministratorCommand) { RequiresAdministratorPriviledges = true },
                new ContextMenuItemInfo("Open in text editor", OpenSelectedItemInTextEditorCommand),
                new ContextMenuItemInfo("Open containing folder", OpenSelectedItemLocationInExplorerCommand),
                new ContextMenuItemInfo("Run a program in this folder...", SelectAndShellExecuteFileCommand)
            };

            var customActions = page.CustomActions;
            if (customActions.Count > 0)
            {
                for (var index = 0; index < customActions.Count; index++)
                {
                    var customAction = customActions[index];
                    // The parameter is the index into page.CustomActions, the same index Ctrl+1 to
                    // Ctrl+0 pass, so an entry and its shortcut run the same action.
                    menuItems.Add(new ContextMenuItemInfo(customAction.DisplayName, RunCustomActionByIndexCommand, index)
                    {
                        Batch = 1,
                        InputGestureText = GetCustomActionInputGestureText(index),
                        TooltipTitle = customAction.TooltipTitle,
                        TooltipDescription = customAction.TooltipDescription,
                        RequiresAdministratorPriviledges = customAction.RunAsAdministrator
                    });
                }

                // The debug entries pass the action object itself rather than an index. The
                // submenu shares batch 1 with the actions, so no separator falls between them.
                var debugMenuItems = customActions.Select(customAction => new ContextMenuItemInfo(customAction.DisplayName, DebugCustomActionCommand, customAction));
                menuItems.Add(new ContextMenuItemInfo("Debug custom action", debugMenuItems) { Batch = 1 });
            }

            // CreateMenuItems puts one separator at each change of batch number. These entries
            // therefore form the copy, marker, executable and list groups, whether or not custom
            // actions come before them.
            menuItems.AddRange(new[]
            {
                new ContextMenuItemInfo("Copy path", CopySelectedItemCommand) { Batch = 2 },
                new ContextMenuItemInfo("Copy path of parent folder", CopyParentOfSelectedItemCommand) { Batch = 2 },

                new ContextMenuItemInfo("Always open as administrator", AddAlwaysOpenAsAdminMarkerCommand) { Batch = 3 },
                new ContextMenuItemInfo("Do not always open as administrator", RemoveAlwaysOpenAsAdminMarkerCommand) { Batch = 3 },
                new ContextMenuItemInfo("Hide in list", AddHideInListMarkerCommand) { Batch = 3 },
                new ContextMenuItemInfo("Show in list again", RemoveHideInListMarkerCommand) { Batch = 3 },

                new ContextMenuItemInfo("Start " + page.ApplicationName, StartExecutableCommand) { Batch = 4 },
                new ContextMenuItemInfo("Start " + page.ApplicationName + " as administrator", StartExecutableAsAdministratorCommand) { Batch = 4, RequiresAdministratorPriviledges = true },
                new ContextMenuItemInfo("Open folder of " + page.ApplicationName, OpenExecutableLocationInExplorerCommand) { Batch = 4 },

                new ContextMenuItemInfo("Refresh list", RefreshCurrentMruListCommand) { Batch = 5, InputGestureText = "F5" },
                new ContextMenuItemInfo("Hide this tab", HideCurrentPageCommand) { Batch = 5 }
            });

            return menuItems;
        }

        #endregion
    }
}
