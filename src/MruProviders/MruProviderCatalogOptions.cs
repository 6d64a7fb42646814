/*
 * Options for a provider catalog; only None exists.
 */
namespace Cyteno.Emaroo.MruProviders
{
    public enum MruProviderCatalogOptions
    {
        None
    }
}
