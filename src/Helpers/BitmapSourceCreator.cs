/*
 * Copies a GDI+ bitmap into a WPF BitmapSource. The bitmap is locked as 32-bit ARGB, its locked
 * memory is passed to BitmapSource.Create, and the lock is released in every case.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Cyteno.Emaroo.Helpers
{
    /// <summary>
    /// Turns GDI+ bitmaps into frozen WPF bitmap sources, keeping their transparency.
    /// </summary>
    public static class BitmapSourceCreator
    {
        /// <summary>
        /// Null for a null bitmap.
        /// </summary>
        public static BitmapSource FromBitmap(Bitmap bitmap)
        {
            if (bitmap == null)
            {
                return null;
            }

            var bounds = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            // Asking for Format32bppArgb makes GDI+ deliver any source format in one layout. In
            // memory its bytes run blue, green, red, alpha, which is exactly what
            // PixelFormats.Bgra32 expects, so the alpha channel survives.
            var data = bitmap.LockBits(bounds, ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            try
            {
                var bitmapSource = BitmapSource.Create(
                    bitmap.Width, bitmap.Height, bitmap.HorizontalResolution, bitmap.VerticalResolution,
                    PixelFormats.Bgra32, null, data.Scan0, data.Stride * bitmap.Height, data.Stride);
                // A frozen source can be used from any thread and can no longer be changed.
                bitmapSource.Freeze();
                return bitmapSource;
            }
            finally
            {
                // The source is created before this point, while Scan0 still points at the locked
                // pixels. Unlocking in finally releases the bitmap even when Create throws.
                bitmap.UnlockBits(data);
            }
        }
    }
}
