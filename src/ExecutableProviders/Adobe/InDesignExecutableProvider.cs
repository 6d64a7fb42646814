/*
 * Finds InDesign through the machine-wide App Paths entry for InDesign.exe. That key holds no
 * version, so every subclass reads the same location and only the registry view, id and name vary.
 */
using Microsoft.Win32;

namespace Cyteno.Emaroo.ExecutableProviders.Adobe
{
    public class InDesignExecutableProvider : RegistryBasedExecutableProvider
    {
        protected InDesignExecutableProvider(RegistryView bitness, string id, string rawDisplayName) : base(RegistryHive.LocalMachine, bitness,
                                                                                                            @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\InDesign.exe",
                                                                                                            null, null, rawDisplayName, id, FileFormatType.Mixed) { }
    }
}
