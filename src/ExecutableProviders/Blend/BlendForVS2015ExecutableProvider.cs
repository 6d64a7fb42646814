/*
 * Exports a provider that finds Blend for Visual Studio 2015 through the 32-bit HKLM side-by-side
 * VS7 key, giving the base class the value name 14.0 and a path relative to that value.
 */
using System.ComponentModel.Composition;
using Microsoft.Win32;

namespace Cyteno.Emaroo.ExecutableProviders.Blend
{
    /// <summary>
    /// Executable provider for Microsoft Blend for Visual Studio 2015.
    /// </summary>
    [Export(typeof(IExecutableProvider))]
    public class BlendForVS2015ExecutableProvider : RegistryBasedExecutableProvider
    {
        /// <summary>
        /// Display name, id and text file format are fixed here, so the class takes no arguments.
        /// </summary>
        public BlendForVS2015ExecutableProvider()
            : base(
                RegistryHive.LocalMachine,
                RegistryView.Registry32,
                "SOFTWARE\\Microsoft\\VisualStudio\\SxS\\VS7",
                "14.0",
                "Common7\\IDE\\Blend.exe",
                "_Blend VS2015",
                "blendForVS2015",
                FileFormatType.Text)
        {
        }
    }
}
