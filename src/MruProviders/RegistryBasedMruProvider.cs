/*
 * Builds MRU items from strings stored in one or more registry keys of a given hive and view. Each
 * key is read either from its values or from the default values of its direct subkeys. Names are
 * sorted with the supplied comparison, so that comparison sets the item order. The
 * IsMruRegistryEntry and IsMruRegistrySubKey hooks filter what is read, and OnProcessRawValues may
 * reshape the list. Each surviving string is expanded by GetFilePath, parsed as a URI and split
 * into a local name and a parent path. The base class's GetMruItems then filters these items and
 * attaches the lazy state lookups.
 */
using System;
using System.Collections.Generic;

using Microsoft.Win32;
using Cyteno.Emaroo.Helpers;

namespace Cyteno.Emaroo.MruProviders {
  public abstract class RegistryBasedMruProvider : MruProvider {
    private readonly RegistryHive _hive;
    private readonly RegistryView _bitness;
    /// <summary>
    /// The single-name constructor stores its key unchecked. The array constructor keeps only the
    /// keys that existed when it ran.
    /// </summary>
    private readonly List<string> _registryKeyNames = new List<string>();
    private readonly Comparison<string> _comparison;
    private readonly RegistryMruItemType _mruItemType;

    protected RegistryBasedMruProvider(
      string id,
      RegistryHive hive,
      RegistryView bitness,
      string registryKeyName,
      Comparison<string> comparison,
      RegistryMruItemType mruItemType = RegistryMruItemType.Value)
      : base(id) {
      if (registryKeyName == null) {
        throw new ArgumentNullException(nameof(registryKeyName));
      }

      if (comparison == null) {
        throw new ArgumentNullException(nameof(comparison));
      }

      _hive = hive;
      _registryKeyNames.Add(registryKeyName);
      _bitness = bitness;
      _comparison = comparison;
      _mruItemType = mruItemType;
    }

    /// <summary>
    /// Keys are probed once, here, so a key created after construction is never read. If none
    /// exist, the list stays empty and DoCollectMruItems returns an empty array without an error.
    /// </summary>
    protected RegistryBasedMruProvider(
      string id,
      RegistryHive hive,
      RegistryView bitness,
      string[] registryKeyNames,
      Comparison<string> comparison,
      RegistryMruItemType mruItemType = RegistryMruItemType.Value)
      : base(id) {
      if (registryKeyNames == null) {
        throw new ArgumentNullException(nameof(registryKeyNames));
      }

      if (registryKeyNames.Length == 0) {
        throw new ArgumentException("No registry key names specified", nameof(registryKeyNames));
      }

      if (comparison == null) {
        throw new ArgumentNullException(nameof(comparison));
      }

      _hive = hive;
      _bitness = bitness;
      _comparison = comparison;
      foreach (var registryKeyName in registryKeyNames) {
        using (var baseKey = RegistryKey.OpenBaseKey(_hive, _bitness)) {
          using (var subKey = baseKey.OpenSubKey(registryKeyName)) {
            if (subKey != null) {
              _registryKeyNames.Add(registryKeyName);
            }
          }
        }
      }

      _mruItemType = mruItemType;
    }

    /// <summary>
    /// Called with the value name, or the subkey name in SubKey mode, and the string found.
    /// Returning false drops that entry.
    /// </summary>
    protected virtual bool IsMruRegistryEntry(string valueName, string rawValue) {
      return true;
    }

    /// <summary>
    /// Returns null when the key is missing, the value is missing or the value is not a string.
    /// </summary>
    protected static string GetRegistryStringValue(RegistryHive hive, RegistryView bitness, string registryKeyName, string valueName) {
      using (var baseKey = RegistryKey.OpenBaseKey(hive, bitness)) {
        using (var subKey = baseKey.OpenSubKey(registryKeyName)) {
          if (subKey == null) {
            return null;
          }

          return subKey.GetValue(valueName) as string;
        }
      }
    }

    protected string GetRegistryStringValue(string registryKeyName, string valueName) {
      return GetRegistryStringValue(_hive, _bitness, registryKeyName, valueName);
    }

    /// <summary>
    /// Returns -1 only when the key is missing. A missing value makes the unboxing cast throw
    /// NullReferenceException, and a non-int value throws InvalidCastException.
    /// </summary>
    protected static int GetRegistryDWordValue(RegistryHive hive, RegistryView bitness, string registryKeyName, string valueName) {
      using (var baseKey = RegistryKey.OpenBaseKey(hive, bitness)) {
        using (var subKey = baseKey.OpenSubKey(registryKeyName)) {
          if (subKey == null) {
            return -1;
          }

          return (int)subKey.GetValue(valueName);
        }
      }
    }

    protected int GetRegistryDWordValue(string registryKeyName, string valueName) {
      return GetRegistryDWordValue(_hive, _bitness, registryKeyName, valueName);
    }

    /// <summary>
    /// Keys listed at construction but deleted since are skipped. Items from several keys are
    /// appended key by key in list order.
    /// </summary>
    protected override MruItemViewModel[] DoCollectMruItems() {
      var result = new List<MruItemViewModel>();

      using (var baseKey = RegistryKey.OpenBaseKey(_hive, _bitness)) {
        foreach (var registryKeyName in _registryKeyNames) {
          using (var key = baseKey.OpenSubKey(registryKeyName)) {
            if (key == null) {
              continue;
            }

            var rawValues = new List<string>();
            switch (_mruItemType) {
              case RegistryMruItemType.Value:
                CollectRawValues(key, rawValues);
                break;

              case RegistryMruItemType.SubKey:
                // SubKey mode reads the unnamed default value of each direct subkey, without
                // recursing. A missing or non-string default becomes an empty string that still
                // reaches the filter.
                var subKeyNames = new List<string>(key.GetSubKeyNames());
                subKeyNames.Sort(_comparison);
                foreach (var subKeyName in subKeyNames) {
                  using (var subKey = key.OpenSubKey(subKeyName)) {
                    var rawValue = subKey.GetValue(string.Empty) as string ?? string.Empty;
                    if (IsMruRegistryEntry(subKeyName, rawValue)) {
                      rawValues.Add(rawValue);
                    }
                  }
                }

                break;

              default:
                throw new NotSupportedException(string.Format("{0} not supported", _mruItemType));
            }

            // OnProcessRawValues runs once per key on that key's strings, not on the combined
            // result.
            foreach (var rawValue in OnProcessRawValues(rawValues)) {
              var expandedFilePath = GetFilePath(rawValue);

              Uri uri;
              // A string that does not form an absolute URI after expansion is skipped. For
              // example, a relative "a.txt" or an empty string makes the Uri constructor throw.
              try {
                uri = new Uri(expandedFilePath);
              }
              catch {
                continue;
              }

              string localName;
              string parentPath;
              if (uri.IsUnc) {
                localName = UriHelper.GetFileNameFromUri(uri);
                parentPath = UriHelper.GetDirectoryNameFromUri(uri, !string.IsNullOrEmpty(localName));

                // A directory item with no file name, such as a share root, is shown as "\", and
                // the last character of its parent path is dropped.
                if ((ItemKind == MruItemKind.Directory) &&
                    (string.IsNullOrEmpty(localName))) {
                  localName = "\\";
                  parentPath = parentPath.Substring(0, parentPath.Length - 1);
                }
              }
              else {
                localName = System.IO.Path.GetFileName(expandedFilePath);
                parentPath = FileHelper.GetDirectoryPath(expandedFilePath);

                // A directory that is its own drive root, e.g. "C:\", would otherwise get an empty
                // name from GetFileName. It becomes local name "\" with parent path "C:".
                if ((ItemKind == MruItemKind.Directory) &&
                    (string.Compare(expandedFilePath, System.IO.Path.GetPathRoot(expandedFilePath), StringComparison.OrdinalIgnoreCase) == 0)) {
                  localName = "\\";
                  parentPath = expandedFilePath.Substring(0, 2);
                }
              }

              // RawValue keeps the unexpanded string and FullItemPath the expanded one. Kind
              // always comes from the provider's ItemKind, not from the string.
              var mruItem = new MruItemViewModel(false) {
                Kind = ItemKind,
                RawValue = rawValue,
                LocalName = localName,
                ParentPath = parentPath,
                FullItemPath = expandedFilePath,
              };
              result.Add(mruItem);
            }
          }
        }
      }

      return result.ToArray();
    }

    protected virtual IEnumerable<string> OnProcessRawValues(List<string> rawValues) {
      return rawValues;
    }

    /// <summary>
    /// Depth-first: a key's accepted values come first in sorted order, then the values of each
    /// accepted subkey in sorted subkey order. With the default IsMruRegistrySubKey, no subkey is
    /// entered.
    /// </summary>
    private void CollectRawValues(RegistryKey key, List<string> rawValues) {
      var valueNames = new List<string>(key.GetValueNames());
      valueNames.Sort(_comparison);
      foreach (var valueName in valueNames) {
        var rawValue = key.GetValue(valueName) as string ?? string.Empty;
        if (IsMruRegistryEntry(valueName, rawValue)) {
          rawValues.Add(rawValue);
        }
      }

      var subKeyNames = new List<string>(key.GetSubKeyNames());
      subKeyNames.Sort(_comparison);
      foreach (var subKeyName in subKeyNames) {
        if (IsMruRegistrySubKey(subKeyName)) {
          using (var subKey = key.OpenSubKey(subKeyName)) {
            CollectRawValues(subKey, rawValues);
          }
        }
      }
    }

    /// <summary>
    /// Returning true makes CollectRawValues also read the values of that subkey and, in turn,
    /// recurse into its own subkeys.
    /// </summary>
    protected virtual bool IsMruRegistrySubKey(string subKeyName) {
      return false;
    }
  }
}
