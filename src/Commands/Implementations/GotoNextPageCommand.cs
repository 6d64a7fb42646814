using System.ComponentModel.Composition;
using Cyteno.Emaroo.Services;

namespace Cyteno.Emaroo.Commands.Implementations
{
    /// <summary>
    /// Goes to the next visible page, from the last one to the first.
    /// </summary>
    [Export]
    public class GotoNextPageCommand : Command
    {
        [Import]
        public IPageSelectionService PageSelectionService { get; set; }

        protected override void DoExecute()
        {
            PageSelectionService.GotoNextPage();
        }

        protected override bool DoCanExecute()
        {
            return true;
        }
    }
}
