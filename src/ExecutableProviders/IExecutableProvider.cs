namespace Cyteno.Emaroo.ExecutableProviders
{
    /// <summary>
    /// Finds an application's executable on this machine. The id pairs it with the MRU provider of
    /// the same id.
    /// </summary>
    public interface IExecutableProvider
    {
        string Id { get; }

        /// <summary>
        /// The display name with an access key marker, e.g. "_Word 2013".
        /// </summary>
        string RawDisplayName { get; }

        string DisplayName { get; }

        string ExecutableFullPath { get; }

        /// <summary>
        /// A String.Format template for the arguments; {0} is the path of the item to open.
        /// </summary>
        string ParameterTemplate { get; }

        ExecutableAvailability ExecutableAvailability { get; }
    }
}
