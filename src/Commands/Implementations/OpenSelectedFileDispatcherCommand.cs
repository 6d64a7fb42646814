/*
 * Routes opening the selected item to either the plain or the elevated open command, chosen afresh
 * on each call from the item's AdminRightsPreference. Both the check and the run delegate to the
 * chosen command, so its rules on page and executable apply unchanged.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.Commands.Implementations
{
    /// <summary>
    /// The Enter key of the list: opens the selected item, elevated when its marker demands it.
    /// </summary>
    [Export]
    public class OpenSelectedFileDispatcherCommand : SelectedMruItemCommand
    {
        [Import]
        public OpenSelectedItemCommand OpenSelectedItemCommand { get; set; }

        [Import]
        public OpenSelectedItemAsAdministratorCommand OpenSelectedItemAsAdministratorCommand { get; set; }

        protected override void DoExecute()
        {
            GetTargetCommand()?.Execute();
        }

        protected override bool DoCanExecute()
        {
            // No selection means no target, and so a disabled command.
            return GetTargetCommand()?.CanExecute() ?? false;
        }

        private OpenSelectedItemCommand GetTargetCommand()
        {
            var mruItem = GetSelectedMruItem();
            if (mruItem == null)
            {
                return null;
            }

            // Only Demanded picks the elevated command; any other preference, Suppressed included,
            // opens the item normally.
            return mruItem.AdminRightsPreference == AdminRightsPreference.Demanded
                ? OpenSelectedItemAsAdministratorCommand
                : OpenSelectedItemCommand;
        }
    }
}
