/*
 * Switches to the page whose id is "help", and is always enabled. The string must equal that
 * page's Id for GotoPage to find it.
 */
using System.ComponentModel.Composition;
using Cyteno.Emaroo.Services;

namespace Cyteno.Emaroo.Commands.Implementations
{
    /// <summary>
    /// Goes to the help page.
    /// </summary>
    [Export]
    public class ShowHelpCommand : Command
    {
        [Import]
        public IPageSelectionService PageSelectionService { get; set; }

        protected override void DoExecute()
        {
            PageSelectionService.GotoPage("help");
        }

        protected override bool DoCanExecute()
        {
            return true;
        }
    }
}
