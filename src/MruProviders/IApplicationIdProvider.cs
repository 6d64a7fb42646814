namespace Cyteno.Emaroo.MruProviders
{
    /// <summary>
    /// Tells the application id that names an application's jump list files.
    /// </summary>
    public interface IApplicationIdProvider
    {
        string ApplicationId { get; }
    }
}
