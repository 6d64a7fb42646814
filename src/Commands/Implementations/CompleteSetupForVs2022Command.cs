/*
 * Passes the 2022 empty-solution template and the ".sln" extension to CompleteSetupCommand;
 * subclasses supply the product id.
 */
using Cyteno.Emaroo.Properties;

namespace Cyteno.Emaroo.Commands.Implementations
{
    public class CompleteSetupForVs2022Command : CompleteSetupCommand
    {
        protected CompleteSetupForVs2022Command(string productId)
            : base(productId, Resources.VS2022EmptySolution, ".sln")
        {
        }
    }
}
