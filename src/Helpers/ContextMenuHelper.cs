using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cyteno.Emaroo.Helpers
{
    public static class ContextMenuHelper
    {
        private static readonly string[] s_executableExtensions = { ".exe", ".com", ".bat", ".cmd" };

        /// <summary>
        /// One menu item per executable file directly in the directory, sorted by name; each runs
        /// the command with the file's full path. The directory is read off the calling thread,
        /// the items are made on it. A directory that cannot be read gives no items.
        /// </summary>
        public static async Task<IEnumerable<MenuItem>> CreateRunExecutablesInDirectorySubmenuItems(string directoryPath, ICommand command)
        {
            var filePaths = await Task.Run(() => GetExecutableFilePaths(directoryPath));

            return filePaths
                .Select(filePath => new MenuItem
                                        {
                                            // Doubled underscores show as one instead of marking
                                            // an access key.
                                            Header = Path.GetFileName(filePath).Replace("_", "__"),
                                            Command = command,
                                            CommandParameter = filePath
                                        })
                .ToList();
        }

        private static string[] GetExecutableFilePaths(string directoryPath)
        {
            try
            {
                return Directory.EnumerateFiles(directoryPath)
                    .Where(filePath => s_executableExtensions.Contains(Path.GetExtension(filePath), StringComparer.OrdinalIgnoreCase))
                    .OrderBy(Path.GetFileName, StringComparer.OrdinalIgnoreCase)
                    .ToArray();
            }
            catch (IOException)
            {
                return new string[0];
            }
            catch (UnauthorizedAccessException)
            {
                return new string[0];
            }
        }
    }
}
