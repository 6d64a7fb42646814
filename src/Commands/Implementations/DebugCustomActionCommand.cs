/*
 * Forwards debugging of a custom action to the DebugCustomActionCommand of the current
 * MruListPageViewModel, both for enabling and for execution. The command stays disabled when no
 * MRU item is selected or when the current page is a different page model.
 */
using System.ComponentModel.Composition;
using Cyteno.Emaroo.ViewModels;

namespace Cyteno.Emaroo.Commands.Implementations
{
    [Export]
    public class DebugCustomActionCommand : SelectedMruItemCommand<CustomActionViewModel>
    {
        protected override void DoExecute(CustomActionViewModel parameter)
        {
            // Execute repeats the selection check, so a direct call made without a selection does
            // nothing.
            if (GetSelectedMruItem() == null)
            {
                return;
            }

            var pageViewModel = GetMruListPageViewModel();
            pageViewModel?.DebugCustomActionCommand.Execute(parameter);
        }

        protected override bool DoCanExecute(CustomActionViewModel parameter)
        {
            var selectedItem = GetSelectedMruItem();
            if (selectedItem == null)
            {
                return false;
            }

            var pageViewModel = GetMruListPageViewModel();
            if (pageViewModel == null)
            {
                return false;
            }

            return pageViewModel.DebugCustomActionCommand.CanExecute(parameter);
        }

        private MruListPageViewModel GetMruListPageViewModel()
        {
            return PageSelectionService?.CurrentPage as MruListPageViewModel;
        }
    }
}
