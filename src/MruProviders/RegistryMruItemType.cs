namespace Cyteno.Emaroo.MruProviders
{
    /// <summary>
    /// Whether a registry-based list keeps its items as values or as sub keys.
    /// </summary>
    public enum RegistryMruItemType
    {
        Value,
        SubKey
    }
}
