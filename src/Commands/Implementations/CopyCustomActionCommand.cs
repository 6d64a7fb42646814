/*
 * Copies the configuration of the custom action passed as the parameter to the clipboard, using
 * the imported clipboard service. A null parameter disables the command, and an Execute call with
 * null does nothing.
 */
using System.ComponentModel.Composition;
using Cyteno.Emaroo.Services;
using Cyteno.Emaroo.ViewModels;

namespace Cyteno.Emaroo.Commands.Implementations
{
    [Export]
    public class CopyCustomActionCommand : Command<CustomActionViewModel>
    {
        [Import]
        public IClipboardAccess ClipboardAccessService { get; set; }

        protected override void DoExecute(CustomActionViewModel customActionViewModel)
        {
            if (customActionViewModel == null)
            {
                return;
            }

            ClipboardAccessService.CopyToClipboard(customActionViewModel.GetConfiguration());
        }

        protected override bool DoCanExecute(CustomActionViewModel customActionViewModel)
        {
            return customActionViewModel != null;
        }
    }
}
