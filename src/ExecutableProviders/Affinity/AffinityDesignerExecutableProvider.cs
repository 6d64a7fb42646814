/*
 * Exports a provider that reads the 64-bit LocalMachine key for Affinity Designer version 1,
 * passing "Designer Install Path" and Designer.exe, with binary files.
 */
using System.ComponentModel.Composition;
using Microsoft.Win32;

namespace Cyteno.Emaroo.ExecutableProviders.Affinity
{
    [Export(typeof(IExecutableProvider))]
    public class AffinityDesignerExecutableProvider : RegistryBasedExecutableProvider
    {
        public AffinityDesignerExecutableProvider() : base(RegistryHive.LocalMachine, RegistryView.Registry64, @"SOFTWARE\Serif\Affinity\Designer\1", "Designer Install Path", "Designer.exe", "Affinity _Designer", "affinityDesigner", FileFormatType.Binary) { }
    }
}
