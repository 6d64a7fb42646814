namespace Cyteno.Emaroo.Commands
{
    /// <summary>
    /// Whether an item is to be opened with administrator rights, as told by its marker file.
    /// </summary>
    public enum AdminRightsPreference
    {
        Undetermined,
        NotSpecified,
        Demanded,
        Suppressed
    }
}
