using System.ComponentModel.Composition;
using Cyteno.Emaroo.Services;

namespace Cyteno.Emaroo.Commands.Implementations
{
    /// <summary>
    /// Hides the current page and goes on to the next visible one. The hidden state is kept by
    /// the page and saved with the configuration.
    /// </summary>
    [Export]
    public class HideCurrentPageCommand : Command
    {
        [Import]
        public IPageSelectionService PageSelectionService { get; set; }

        protected override void DoExecute()
        {
            var page = PageSelectionService.CurrentPage;
            if (page == null || page.IsAlwaysVisible)
            {
                return;
            }

            page.IsVisible = false;
            PageSelectionService.GotoNextPage();
        }

        protected override bool DoCanExecute()
        {
            var page = PageSelectionService?.CurrentPage;

            return page != null && !page.IsAlwaysVisible;
        }
    }
}
