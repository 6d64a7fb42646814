/*
 * Office provider that reads two registry keys built from the version text and product name,
 * "...\{version}\{product}\User MRU" and "...\{version}\{product}\File MRU". Its subkey filter
 * decides which nested keys the registry scan descends into.
 */
using System;
using System.Globalization;

using Microsoft.Win32;

namespace Cyteno.Emaroo.MruProviders.Office {
  public class Office2013MruProvider : OfficeMruProvider {
    public Office2013MruProvider(string id, RegistryView bitness, string versionNumberText, string productName)
      : base(
        id,
        bitness,
        new[] {$"Software\\Microsoft\\Office\\{versionNumberText}\\{productName}\\User MRU", $"Software\\Microsoft\\Office\\{versionNumberText}\\{productName}\\File MRU"}) {
    }

    /// <summary>
    /// Returning true lets the registry scan recurse into that subkey. The AD_, LiveId_ and OrgId_
    /// prefix tests ignore case, but the "File MRU" match is case-sensitive.
    /// </summary>
    protected override bool IsMruRegistrySubKey(string subKeyName) {
      if (string.IsNullOrEmpty(subKeyName)) {
        return false;
      }

      return subKeyName.StartsWith("AD_", true, CultureInfo.InvariantCulture)
             || subKeyName.StartsWith("LiveId_", true, CultureInfo.InvariantCulture)
             || subKeyName.StartsWith("OrgId_", true, CultureInfo.InvariantCulture)
             || subKeyName.Equals("File MRU", StringComparison.InvariantCulture);
    }
  }
}
