/*
 * Rebuilds the item list of the current page when that page is an MRU list page. The page is read
 * from PageSelectionService on every call; for any other page, or none, the command is disabled
 * and execution does nothing.
 */
using System.ComponentModel.Composition;
using Cyteno.Emaroo.Services;
using Cyteno.Emaroo.ViewModels;

namespace Cyteno.Emaroo.Commands.Implementations
{
    /// <summary>
    /// Reads the list of the current page anew from its provider.
    /// </summary>
    [Export]
    public class RefreshCurrentMruListCommand : Command
    {
        [Import]
        public IPageSelectionService PageSelectionService { get; set; }

        protected override void DoExecute()
        {
            GetMruListPageViewModel()?.RebuildMruList();
        }

        protected override bool DoCanExecute()
        {
            return GetMruListPageViewModel() != null;
        }

        private MruListPageViewModel GetMruListPageViewModel()
        {
            return PageSelectionService?.CurrentPage as MruListPageViewModel;
        }
    }
}
