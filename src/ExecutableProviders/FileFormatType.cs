namespace Cyteno.Emaroo.ExecutableProviders
{
    /// <summary>
    /// The kind of files an application works on.
    /// </summary>
    public enum FileFormatType
    {
        Text,
        Binary,
        Mixed
    }
}
