/*
 * Answers whether an executable file exists at a path, remembering each answer per lower-cased
 * path so the file system is checked at most once per distinct path for the life of the instance.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;

namespace Cyteno.Emaroo.Services
{
    [Export(typeof(IExecutableAvailabilityProvider))]
    public class ExecutableAvailabilityProvider : IExecutableAvailabilityProvider
    {
        #region Fields

        private readonly Dictionary<string, bool> _isExecutableAvailableByPath = new Dictionary<string, bool>();

        #endregion Fields

        [Import]
        public ICustomActionRunner CustomActionRunner { get; set; }

        #region Methods

        public bool IsAvailable(string executablePath)
        {
            if (string.IsNullOrWhiteSpace(executablePath))
            {
                return false;
            }

            // Lower-casing makes "C:\App.exe" and "c:\app.exe" share one cache entry, while
            // File.Exists still receives the path as given.
            var normalizedPath = executablePath.ToLower();
            if (!_isExecutableAvailableByPath.TryGetValue(normalizedPath, out var isAvailable))
            {
                // A failure counts as unavailable and is cached like any other result, so later
                // calls for the same path do not retry.
                try
                {
                    isAvailable = File.Exists(executablePath);
                }
                catch
                {
                    isAvailable = false;
                }

                _isExecutableAvailableByPath[normalizedPath] = isAvailable;
            }

            return isAvailable;
        }

        #endregion Methods
    }
}
