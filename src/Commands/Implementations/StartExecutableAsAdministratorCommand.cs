using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.Commands.Implementations
{
    /// <summary>
    /// Starts the current page's executable elevated.
    /// </summary>
    [Export]
    public class StartExecutableAsAdministratorCommand : StartExecutableCommand
    {
        protected override bool RunAsAdministrator => true;
    }
}
