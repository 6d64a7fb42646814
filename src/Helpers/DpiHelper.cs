using System;
using System.Drawing;

namespace Cyteno.Emaroo.Helpers
{
    /// <summary>
    /// The resolution of the primary display.
    /// </summary>
    public static class DpiHelper
    {
        private const float StandardDpi = 96f;

        private static DpiInfo s_currentDpi;

        public static DpiInfo CurrentDpi
        {
            get
            {
                if (s_currentDpi == null)
                {
                    using (var graphics = Graphics.FromHwnd(IntPtr.Zero))
                    {
                        s_currentDpi = new DpiInfo(graphics.DpiX, graphics.DpiY);
                    }
                }

                return s_currentDpi;
            }
        }

        /// <summary>
        /// True when the display scales above the standard 96 dpi.
        /// </summary>
        public static bool IsRunningOnHighDpiDisplay => CurrentDpi.DpiX > StandardDpi || CurrentDpi.DpiY > StandardDpi;
    }
}
