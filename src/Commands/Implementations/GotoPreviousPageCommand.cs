using System.ComponentModel.Composition;
using Cyteno.Emaroo.Services;

namespace Cyteno.Emaroo.Commands.Implementations
{
    /// <summary>
    /// Goes to the previous visible page, from the first one to the last.
    /// </summary>
    [Export]
    public class GotoPreviousPageCommand : Command
    {
        [Import]
        public IPageSelectionService PageSelectionService { get; set; }

        protected override void DoExecute()
        {
            PageSelectionService.GotoPreviousPage();
        }

        protected override bool DoCanExecute()
        {
            return true;
        }
    }
}
