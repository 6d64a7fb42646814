/*
 * Base class for navigable pages. It holds a page's id, header icon and text, the application name
 * and tooltip derived from the header, and a command that switches to the page through
 * IPageSelectionService. Subclasses react through three virtual hooks, each empty here: a change
 * of the selection service, activation, and updates from global options.
 */
using System;
using System.Windows.Input;
using System.ComponentModel.Composition;
using System.Windows.Media;
using Cyteno.Emaroo.Commands;
using Cyteno.Emaroo.Services;

namespace Cyteno.Emaroo.ViewModels
{
    public class PageViewModel : ViewModel, IToolTipTextProvider
    {
        /// <summary>
        /// Chains to the text-only constructor so that the id, header and navigation command are
        /// set before the icon.
        /// </summary>
        protected PageViewModel(string id, ImageSource headerIcon, string headerText, PageVisibility visibility = PageVisibility.Configurable)
            : this(id, headerText, visibility) 
        {
            HeaderIcon = headerIcon;
        }

        protected PageViewModel(string id, string headerText, PageVisibility visibility = PageVisibility.Configurable)
        {
            Id = id;
            HeaderText = headerText;
            // Only PageVisibility.Always marks the page as always visible; the default
            // Configurable does not.
            IsAlwaysVisible = (visibility == PageVisibility.Always);
            GotoPageCommand = new ActionCommand(ExecuteGotoPageCommand, CanExecuteGotoPageCommand);
        }

        [Import]
        public IUserConfirmationService UserConfirmationService { get; set; }

        protected virtual void OnPageSelectionServiceChanged(IPageSelectionService oldValue, IPageSelectionService newValue)
        {
        }

        [Import]
        public IPageSelectionService PageSelectionService
        {
            get { return _pageSelectionService; }
            // The setter does not raise a property change; it passes the old and new service to
            // OnPageSelectionServiceChanged instead.
            set
            {
                var oldValue = _pageSelectionService;
                _pageSelectionService = value;
                OnPageSelectionServiceChanged(oldValue, value);
            }
        }

        public string Id { get; private set; }

        public ImageSource HeaderIcon
        {
            get { return _headerIcon; }
            set { SetValue(ref _headerIcon, value); }
        }

        /// <summary>
        /// Gets a value indicating whether this page shall always be visible
        /// </summary>
        public bool IsAlwaysVisible { get; private set; }

        public string HeaderText
        {
            get { return _headerText; }
            set 
            {
                // The header keeps its underscores while ApplicationName drops them, so "_Notes"
                // becomes "Notes". A null header gives an empty name.
                var headerTextWithoutUnderscores = (value ?? "").Replace("_", String.Empty);
                SetValue(ref _headerText, value);
                ApplicationName = headerTextWithoutUnderscores;
            }
        }

        public string ApplicationName
        {
            get { return _applicationName; }
            set 
            {
                SetValue(ref _applicationName, value);
                // The tooltip always mirrors the latest ApplicationName.
                ToolTipText = value;
            }
        }

        public string ToolTipText
        {
            get { return _tooltipText; }
            private set { SetValue(ref _tooltipText, value); }
        }

        /// <summary>
        /// Gets or sets the tab index of this page (menu item)
        /// </summary>
        public int Index { get; set; }

        private bool _isVisible = true;
        public bool IsVisible
        {
            get { return _isVisible; }
            set { SetValue(ref _isVisible, value); }
        }

        public ICommand GotoPageCommand { get; private set; }

        public ICommand RefreshJumpListInfoCommand { get; protected set; }

        /// <summary>
        /// Navigation is allowed only when the page is visible, a selection service is present, and
        /// this page is not already current. With no current page, any visible page can be chosen.
        /// </summary>
        private bool CanExecuteGotoPageCommand() => 
            IsVisible && PageSelectionService != null && (PageSelectionService.CurrentPage == null || PageSelectionService.CurrentPage.Id != Id);
        private void ExecuteGotoPageCommand() => PageSelectionService.GotoPage(Id);

        private ImageSource _headerIcon;
        private IPageSelectionService _pageSelectionService;
        private string _headerText;
        private string _applicationName;
        private string _tooltipText;

        public virtual void OnActivate(PageViewModel referrer)
        {
        }

        /// <summary>
        /// Public entry point for the options hook; the base implementation does nothing.
        /// </summary>
        public void UpdateFromGlobalOptions()
        {
            OnUpdateFromGlobalOptions();
        }

        protected virtual void OnUpdateFromGlobalOptions()
        {
        }
    }
}
