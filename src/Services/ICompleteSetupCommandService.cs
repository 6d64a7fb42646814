using Cyteno.Emaroo.Commands.Implementations;

namespace Cyteno.Emaroo.Services
{
    public interface ICompleteSetupCommandService
    {
        /// <summary>
        /// The command that completes the setup of the product's jump list, or null when the
        /// product needs none.
        /// </summary>
        CompleteSetupCommand GetCompleteSetupCommand(string productId);
    }
}
