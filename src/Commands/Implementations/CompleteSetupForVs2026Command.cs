/*
 * Passes the 2026 empty-solution template and the ".sln" extension to CompleteSetupCommand;
 * subclasses supply the product id.
 */
using Cyteno.Emaroo.Properties;

namespace Cyteno.Emaroo.Commands.Implementations
{
    public class CompleteSetupForVs2026Command : CompleteSetupCommand
    {
        protected CompleteSetupForVs2026Command(string productId)
            : base(productId, Resources.VS2026EmptySolution, ".sln")
        {
        }
    }
}
