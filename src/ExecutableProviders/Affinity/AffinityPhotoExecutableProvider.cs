/*
 * Exports a provider that reads the 64-bit LocalMachine key for Affinity Photo version 1, passing
 * "Photo Install Path" and Photo.exe, with binary files.
 */
using System.ComponentModel.Composition;
using Microsoft.Win32;

namespace Cyteno.Emaroo.ExecutableProviders.Affinity
{
    [Export(typeof(IExecutableProvider))]
    public class AffinityPhotoExecutableProvider : RegistryBasedExecutableProvider
    {
        public AffinityPhotoExecutableProvider() : base(RegistryHive.LocalMachine, RegistryView.Registry64, @"SOFTWARE\Serif\Affinity\Photo\1", "Photo Install Path", "Photo.exe", "Affinity _Photo", "affinityPhoto", FileFormatType.Binary) { }
    }
}
