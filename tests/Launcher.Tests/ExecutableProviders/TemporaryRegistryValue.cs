/*
 * Sets one registry value and puts the earlier state back on Dispose. The constructor first
 * records which parts of the key path do not exist, then lets CreateSubKey make them, and keeps
 * the earlier value. Dispose writes that value back or deletes the value, then removes created
 * keys from the innermost outward while they are empty.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Cyteno.Emaroo.Tests.ExecutableProviders
{
    /// <summary>
    /// Sets a registry value for a test and puts back what was there: the previous value, or no
    /// value and none of the keys it had to create (a created key that others filled meanwhile
    /// is kept).
    /// </summary>
    internal sealed class TemporaryRegistryValue : IDisposable
    {
        private readonly RegistryKey _baseKey;
        private readonly string _keyPath;
        private readonly string _valueName;
        private readonly object _previousValue;
        /// <summary>
        /// Paths of keys this instance created, outermost first, as found by the constructor's
        /// loop.
        /// </summary>
        private readonly List<string> _createdKeyPaths = new List<string>();

        public TemporaryRegistryValue(RegistryHive hive, RegistryView view, string keyPath, string valueName, string value)
        {
            _baseKey = RegistryKey.OpenBaseKey(hive, view);
            _keyPath = keyPath;
            // A null name becomes the empty string, the name of the default value, so GetValue,
            // SetValue and DeleteValue all address the same entry.
            _valueName = valueName ?? string.Empty;

            var parts = keyPath.Split('\\');
            // For A\B\C the loop opens A, A\B and A\B\C in turn and records each one that does not
            // open; this has to run before CreateSubKey creates them.
            for (var count = 1; count <= parts.Length; count++)
            {
                var path = string.Join("\\", parts, 0, count);
                using (var key = _baseKey.OpenSubKey(path))
                {
                    if (key == null)
                    {
                        _createdKeyPaths.Add(path);
                    }
                }
            }

            using (var key = _baseKey.CreateSubKey(keyPath))
            {
                // GetValue returns null when the value does not exist, and that null later tells
                // Dispose to delete the value instead of restoring it.
                _previousValue = key.GetValue(_valueName);
                key.SetValue(_valueName, value);
            }
        }

        public void Dispose()
        {
            // Opened writable so the value can be set or deleted; passing false to DeleteValue
            // keeps it from throwing when the value is already gone.
            using (var key = _baseKey.OpenSubKey(_keyPath, true))
            {
                if (_previousValue != null)
                {
                    key.SetValue(_valueName, _previousValue);
                }
                else
                {
                    key?.DeleteValue(_valueName, false);
                }
            }

            // Walks from the innermost created key outward and stops at the first that cannot be
            // opened or still holds subkeys or values, leaving it and every outer key in place.
            for (var index = _createdKeyPaths.Count - 1; index >= 0; index--)
            {
                using (var key = _baseKey.OpenSubKey(_createdKeyPaths[index]))
                {
                    if (key == null || key.SubKeyCount > 0 || key.ValueCount > 0)
                    {
                        break;
                    }
                }
                _baseKey.DeleteSubKey(_createdKeyPaths[index], false);
            }

            // The base key is closed only after every operation that uses it.
            _baseKey.Dispose();
        }
    }
}
