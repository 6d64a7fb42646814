namespace Cyteno.Emaroo.ExecutableProviders
{
    // SKELETON: to be written for real
    public abstract class ExecutableProvider : IExecutableProvider
    {
        protected ExecutableProvider(string id, string rawDisplayName, FileFormatType fileFormatType) { throw new System.NotImplementedException(); }
        public string Id { get; }
        public string RawDisplayName { get; }
        public string DisplayName { get; }
        public string ExecutableFullPath { get; protected set; }
        public string ParameterTemplate { get; protected set; }
        public ExecutableAvailability ExecutableAvailability { get; protected set; }
    }
}
