/*
 * Tells whether the executable at a given path is available.
 */
namespace Cyteno.Emaroo.Services
{
    public interface IExecutableAvailabilityProvider
    {
        bool IsAvailable(string executablePath);
    }
}
