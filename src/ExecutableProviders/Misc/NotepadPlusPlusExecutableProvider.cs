/*
 * Finds Notepad++ through its machine-wide App Paths key in the 32-bit view. Empty strings, not
 * null, go in the two slots where Photoshop passes a value name and a file name.
 */
using System.ComponentModel.Composition;
using Microsoft.Win32;

namespace Cyteno.Emaroo.ExecutableProviders.Misc
{
    [Export(typeof(IExecutableProvider))]
    public class NotepadPlusPlusExecutableProvider : RegistryBasedExecutableProvider
    {
        public NotepadPlusPlusExecutableProvider()
            : base(RegistryHive.LocalMachine,
                   RegistryView.Registry32,
                   @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\notepad++.exe",
                   "",
                   "",
                   "_Notepad++",
                   "notepad++",
                   FileFormatType.Text)
        { }

    }
}
