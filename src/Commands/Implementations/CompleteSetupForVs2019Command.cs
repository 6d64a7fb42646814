/*
 * Passes the 2019 empty-solution template and the ".sln" extension to CompleteSetupCommand;
 * subclasses supply the product id.
 */
using Cyteno.Emaroo.Properties;

namespace Cyteno.Emaroo.Commands.Implementations
{
    public class CompleteSetupForVs2019Command : CompleteSetupCommand
    {
        protected CompleteSetupForVs2019Command(string productId)
            : base(productId, Resources.VS2019EmptySolution, ".sln")
        {
        }
    }
}
