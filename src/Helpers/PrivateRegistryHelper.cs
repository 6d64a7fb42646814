using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;

namespace Cyteno.Emaroo.Helpers
{
    /// <summary>
    /// Visual Studio 2017 and later keep their settings per installed instance in a private registry
    /// hive, %LOCALAPPDATA%\Microsoft\VisualStudio\&lt;version&gt;_&lt;instance id&gt;\privateregistry.bin,
    /// which only Windows' own registry API can load.
    /// </summary>
    public static class PrivateRegistryHelper
    {
        private const string _PrivateRegistryFileName = "privateregistry.bin";

        /// <summary>
        /// The list of recently opened solutions and projects.
        /// </summary>
        private const string _ProjectMruListKeyName = @"MRUItems\{a9c4a31f-f9cb-47a9-abc0-49ce82d0b3ac}";

        private const int _KeyRead = 0x20019;

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int RegLoadAppKey(string lpFile, out IntPtr phkResult, int samDesired, int dwOptions, int reserved);

        /// <summary>
        /// The raw values of the list, most recent first, as stored: the path comes first and ends
        /// at the first '|'. Empty when the instance has no private registry or no list yet.
        /// </summary>
        public static IEnumerable<string> GetRawMruValues(string version, string instanceId)
        {
            string instanceName = version + "_" + instanceId;
            string hiveFilePath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "Microsoft", "VisualStudio", instanceName, _PrivateRegistryFileName);

            var rawValues = new List<string>();
            if (!File.Exists(hiveFilePath))
            {
                return rawValues;
            }

            // The hive stays loaded only while its handle is open; other processes (Visual Studio
            // itself) may hold it as well.
            int result = RegLoadAppKey(hiveFilePath, out IntPtr hiveHandle, _KeyRead, 0, 0);
            if (result != 0)
            {
                throw new IOException($"The private registry \"{hiveFilePath}\" could not be loaded (error {result}).");
            }

            using (RegistryKey hiveKey = RegistryKey.FromHandle(new SafeRegistryHandle(hiveHandle, true)))
            using (RegistryKey listKey = hiveKey.OpenSubKey($@"Software\Microsoft\VisualStudio\{instanceName}\{_ProjectMruListKeyName}"))
            {
                if (listKey == null)
                {
                    return rawValues;
                }

                using (RegistryKey itemsKey = listKey.OpenSubKey("Items"))
                {
                    if (itemsKey == null)
                    {
                        return rawValues;
                    }

                    // The items are named by their slot number, "0", "1", ...
                    var valueNames = new List<string>(itemsKey.GetValueNames());
                    valueNames.RemoveAll(string.IsNullOrEmpty);
                    valueNames.Sort((first, second) => GetSlotNumber(first).CompareTo(GetSlotNumber(second)));
                    foreach (string valueName in valueNames)
                    {
                        if (itemsKey.GetValue(valueName) is string rawValue)
                        {
                            rawValues.Add(rawValue);
                        }
                    }
                }

                // "LastIndex" tells the slot last written, so the list runs backwards from there,
                // wrapping round, as Visual Studio 2015 keeps it in the common registry.
                if (listKey.GetValue("LastIndex") is int lastIndex && lastIndex >= 0 && lastIndex < rawValues.Count)
                {
                    var orderedValues = new List<string>(rawValues.Count);
                    for (int count = 0, index = lastIndex; count < rawValues.Count; count++)
                    {
                        orderedValues.Add(rawValues[index]);
                        index = index == 0 ? rawValues.Count - 1 : index - 1;
                    }

                    return orderedValues;
                }
            }

            return rawValues;
        }

        private static int GetSlotNumber(string valueName)
            => int.TryParse(valueName, out int number) ? number : int.MaxValue;
    }
}
