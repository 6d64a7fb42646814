/*
 * Provides Notepad without any registry lookup. Availability is set to Available unconditionally,
 * and the path comes from expanding %SYSTEMROOT% in a fixed string.
 */
using System;
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.ExecutableProviders.Misc
{
    [Export(typeof(IExecutableProvider))]
    public class NotepadExecutableProvider : ExecutableProvider
    {
        public NotepadExecutableProvider() : base("notepad", "_Notepad", FileFormatType.Text)
        {
            ExecutableAvailability = ExecutableAvailability.Available;
            ExecutableFullPath = Environment.ExpandEnvironmentVariables(@"%SYSTEMROOT%\Notepad.exe");
        }
    }
}
