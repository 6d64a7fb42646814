using Microsoft.Win32;

namespace Cyteno.Emaroo.Helpers
{
    /// <summary>
    /// Tells whether User Account Control is switched on.
    /// </summary>
    public static class UacHelper
    {
        private const string _PoliciesKeyPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System";

        /// <summary>
        /// Read from the EnableLUA policy value on every call. A missing value counts as on, since
        /// that is Windows' default.
        /// </summary>
        public static bool IsUacEnabled
        {
            get
            {
                using (var key = Registry.LocalMachine.OpenSubKey(_PoliciesKeyPath))
                {
                    var value = key?.GetValue("EnableLUA");
                    return value == null || (int)value != 0;
                }
            }
        }
    }
}
