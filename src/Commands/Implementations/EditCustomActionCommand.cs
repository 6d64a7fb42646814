/*
 * Opens the custom action editor for the action passed as the command parameter. A null parameter
 * disables the command and makes execution do nothing.
 */
using System.ComponentModel.Composition;
using Cyteno.Emaroo.Services;
using Cyteno.Emaroo.ViewModels;

namespace Cyteno.Emaroo.Commands.Implementations
{
    /// <summary>
    /// Opens the edit dialog for a custom action, for the product whose page holds it.
    /// </summary>
    [Export]
    public class EditCustomActionCommand : Command<CustomActionViewModel>
    {
        [Import]
        public ICustomActionDialogService CustomActionDialogService { get; set; }

        protected override void DoExecute(CustomActionViewModel customActionViewModel)
        {
            if (customActionViewModel == null)
            {
                return;
            }

            // The title is fixed here. The product id comes from the action itself, so no page
            // lookup is needed to tell the dialog which product the action belongs to.
            CustomActionDialogService.Edit(customActionViewModel, "Edit Custom Action", customActionViewModel.ProductId);
        }

        protected override bool DoCanExecute(CustomActionViewModel customActionViewModel)
        {
            return customActionViewModel != null;
        }
    }
}
