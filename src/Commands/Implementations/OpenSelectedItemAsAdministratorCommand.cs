using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.Commands.Implementations
{
    /// <summary>
    /// Opens the selected item with the current page's executable, elevated.
    /// </summary>
    [Export]
    public class OpenSelectedItemAsAdministratorCommand : OpenSelectedItemCommand
    {
        protected override bool RunAsAdministrator => true;
    }
}
