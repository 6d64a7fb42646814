using Microsoft.Win32;

namespace Cyteno.Emaroo.Helpers
{
    /// <summary>
    /// The resolution of the display, as Windows applied it at sign-in (96 dpi when not set).
    /// </summary>
    public static class DpiHelper
    {
        private const int _StandardDpi = 96;

        private static DpiInfo s_currentDpi;

        public static DpiInfo CurrentDpi
        {
            get
            {
                if (s_currentDpi == null)
                {
                    var dpi = Registry.GetValue(@"HKEY_CURRENT_USER\Control Panel\Desktop\WindowMetrics", "AppliedDPI", null) as int? ?? _StandardDpi;
                    s_currentDpi = new DpiInfo(dpi, dpi);
                }

                return s_currentDpi;
            }
        }

        /// <summary>
        /// True when the display scales above the standard 96 dpi.
        /// </summary>
        public static bool IsRunningOnHighDpiDisplay => CurrentDpi.DpiX > _StandardDpi;
    }
}
