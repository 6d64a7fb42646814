using System.ComponentModel.Composition;
using Cyteno.Emaroo.Services;
using Cyteno.Emaroo.ViewModels;

namespace Cyteno.Emaroo.Commands.Implementations
{
    /// <summary>
    /// Forwards to the current page's own command that runs the custom action at the given
    /// index.
    /// </summary>
    [Export]
    public class RunCustomActionByIndexCommand : Command<int>
    {
        [Import]
        public IPageSelectionService PageSelectionService { get; set; }

        protected override void DoExecute(int parameter)
        {
            GetMruListPageViewModel()?.RunCustomActionByIndexCommand.Execute(parameter);
        }

        protected override bool DoCanExecute(int parameter)
        {
            return GetMruListPageViewModel()?.RunCustomActionByIndexCommand.CanExecute(parameter) ?? false;
        }

        private MruListPageViewModel GetMruListPageViewModel()
        {
            return PageSelectionService?.CurrentPage as MruListPageViewModel;
        }
    }
}
