/*
 * Returns the image for a file-system item by path and kind, using a bitmap cache that can be
 * replaced and cleared.
 */
using System.Windows.Media.Imaging;
using Cyteno.Emaroo.MruProviders;

namespace Cyteno.Emaroo.Services
{
    public interface IFileIconProvider
    {
        void ClearBitmapCache();

        void SetBitmapCache(BitmapCache bitmapCache);

        BitmapSource GetImage(string fullPath, MruItemKind kind, FileSystemItemState? fileState = null);
    }
}
