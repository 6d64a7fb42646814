/*
 * Passes the 2017 empty-solution template and the ".sln" extension to CompleteSetupCommand;
 * subclasses supply the product id.
 */
using Cyteno.Emaroo.Properties;

namespace Cyteno.Emaroo.Commands.Implementations
{
    public class CompleteSetupForVs2017Command : CompleteSetupCommand
    {
        protected CompleteSetupForVs2017Command(string productId)
            : base(productId, Resources.VS2017EmptySolution, ".sln")
        {
        }
    }
}
