namespace Cyteno.Emaroo.ExecutableProviders
{
    /// <summary>
    /// Base of the executable providers. A subclass sets ExecutableFullPath and
    /// ExecutableAvailability once it has looked for its program.
    /// </summary>
    public abstract class ExecutableProvider : IExecutableProvider
    {
        protected ExecutableProvider(string id, string rawDisplayName, FileFormatType fileFormatType)
        {
            Id = id;
            RawDisplayName = rawDisplayName;
            FileFormatType = fileFormatType;

            // The first underscore marks the access key, e.g. "E_xcel 2013" is shown as "Excel 2013".
            var accessKeyIndex = rawDisplayName.IndexOf('_');
            DisplayName = accessKeyIndex == -1 ? rawDisplayName : rawDisplayName.Remove(accessKeyIndex, 1);
        }

        public string Id { get; }

        public string RawDisplayName { get; }

        public string DisplayName { get; }

        public FileFormatType FileFormatType { get; }

        public string ExecutableFullPath { get; protected set; }

        /// <summary>
        /// The item's path is passed quoted, as paths often contain spaces.
        /// </summary>
        public string ParameterTemplate { get; } = "\"{0}\"";

        public ExecutableAvailability ExecutableAvailability { get; protected set; }
    }
}
