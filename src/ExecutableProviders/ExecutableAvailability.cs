/*
 * The outcome of looking for an executable; the commands here act only on Available.
 */
namespace Cyteno.Emaroo.ExecutableProviders
{
    public enum ExecutableAvailability
    {
        Unknown,
        Available,
        NotAvailable
    }
}
