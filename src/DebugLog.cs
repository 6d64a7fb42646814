/*
 * Calls to WriteLine are removed at compile time unless VERBOSE is defined, and its body is empty.
 */
using System.Diagnostics;

namespace Cyteno.Emaroo
{
    public static class DebugLog
    {
        [Conditional("VERBOSE")]
        public static void WriteLine(string format, params object[] values)
        {
        }
    }
}
