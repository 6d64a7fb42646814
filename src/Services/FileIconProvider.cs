/*
 * Produces WPF images for paths, choosing between bundled placeholder bitmaps and the Windows
 * shell's icon. The item's state, either passed in or queried from the imported
 * FileSystemItemStateService, decides which. The shell is asked only for existing items, and its
 * result is stored in a BitmapCache keyed by path and item kind. SetBitmapCache swaps that cache,
 * so later lookups and stores go to the supplied instance.
 */
namespace Cyteno.Emaroo.Services
{
    using System;
    using System.ComponentModel.Composition;
    using System.Drawing;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Windows.Media.Imaging;

    using Cyteno.Emaroo.Helpers;
    using Cyteno.Emaroo.MruProviders;

    [Export(typeof(IFileIconProvider))]
    public class FileIconProvider : IFileIconProvider
    {
        private const uint SHGFI_ICON = 0x000000100; // get icon
        private const uint SHGFI_SYSICONINDEX = 0x000004000; // get system icon index
        /// <summary>
        /// Makes the shell derive the icon from the name alone without touching the file.
        /// </summary>
        private const uint SHGFI_USEFILEATTRIBUTES = 0x000000010;
        private const uint SHGFI_LARGEICON = 0x000000000; // get large icon
        private const uint SHGFI_SMALLICON = 0x000000001; // get small icon
        /// <summary>
        /// Starts empty. SetBitmapCache replaces the reference rather than copying entries, and
        /// ClearBitmapCache empties whichever instance is current.
        /// </summary>
        private BitmapCache _bitmapCache = new BitmapCache();

        [DllImport("shell32.dll", EntryPoint = "SHGetFileInfo")]
        private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbSizeFileInfo, uint uFlags);

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        [Import]
        public FileSystemItemStateService FileSystemItemStateService { get; set; }

        public void ClearBitmapCache()
        {
            _bitmapCache.Clear();
        }

        public void SetBitmapCache(BitmapCache bitmapCache)
        {
            _bitmapCache = bitmapCache;
        }

        // Reading icon -> http://msdn.microsoft.com/en-us/library/windows/desktop/bb762179
        private static Icon GetFileIcon(string fileName)
        {
            SHFILEINFO shinfo = new SHFILEINFO();
#pragma warning disable CS0618 // Type or member is obsolete
            // High-DPI displays get the large system icon and others get the small one.
            uint iconSizeFlag = DpiHelper.IsRunningOnHighDpiDisplay ? SHGFI_LARGEICON : SHGFI_SMALLICON;
#pragma warning restore CS0618 // Type or member is obsolete

            uint flags = SHGFI_SYSICONINDEX;
            // A path without a colon gets USEFILEATTRIBUTES, so the icon comes from the name
            // alone. For example, "report.pdf" yields the .pdf type icon, while "C:\report.pdf" is
            // looked up on disk.
            if (fileName.IndexOf(":", StringComparison.Ordinal) == -1) flags |= SHGFI_USEFILEATTRIBUTES;

            // Call SHGetFileInfo to get the associated Icon
            _ = SHGetFileInfo(fileName, 0, ref shinfo, (uint)Marshal.SizeOf(shinfo), flags | SHGFI_ICON | iconSizeFlag);

            // The icon wraps the native handle returned by the shell; without one there is no icon.
            return shinfo.hIcon == IntPtr.Zero ? null : Icon.FromHandle(shinfo.hIcon);
        }

        public BitmapSource GetImage(string fullPath, MruItemKind kind, FileSystemItemState? fileState = null)
        {
            // A null path returns null before any state lookup or shell call.
            if (fullPath == null) return null;

            Bitmap bitmap;

            // Use the known file system item state if it has been passed
            FileSystemItemState systemItemState = fileState ?? FileSystemItemStateService.GetFileStateInfo(fullPath).FileSystemItemState;
            // Any state without a case here throws NotSupportedException, so a new enum member
            // needs its own case.
            switch (systemItemState)
            {
                default:
                    {
                        throw new NotSupportedException(string.Format("Unsupported value {0}", systemItemState));
                    }
                case FileSystemItemState.Unknown:
                    {
                        // An unknown local path is shown as unavailable, and anything else as
                        // external.
                        bitmap = FileSystemItemStateService.IsLocal(fullPath) ? Properties.Resources.FileNotAvailable : Properties.Resources.ExternalFile;
                        break;
                    }
                case FileSystemItemState.DoesNotApply:
                    {
                        bitmap = Properties.Resources.ExternalFile;
                        break;
                    }
                case FileSystemItemState.Exists:
                case FileSystemItemState.ExistsButIsHidden:
                    {
                        // A cache hit skips the shell. If the shell returns no icon, nothing is
                        // cached, so the next call asks the shell again.
                        if (!_bitmapCache.TryGetBitmap(fullPath, kind, out bitmap))
                        {
                            string iconSourcePath = fullPath;
                            // Directories take the temp folder's icon, so every directory shows
                            // the same folder icon, though each is still cached under its own
                            // path.
                            if (kind == MruItemKind.Directory)
                                iconSourcePath = Path.GetTempPath();

                            Icon icon = GetFileIcon(iconSourcePath);
                            if (icon != null)
                            {
                                // ToBitmap produces a separate image, so the native handle can be
                                // destroyed right afterwards.
                                bitmap = icon.ToBitmap();
                                // FromHandle leaves the shell's handle to its caller.
                                DestroyIcon(icon.Handle);
                                icon.Dispose();
                                // Cached under the original fullPath and kind, not under
                                // iconSourcePath.
                                _bitmapCache.CacheBitmap(fullPath, kind, bitmap);
                            }
                        }

                        break;
                    }
                case FileSystemItemState.NotFound:
                case FileSystemItemState.HostDidNotAnswerPing:
                    {
                        bitmap = Properties.Resources.FileNotAvailable;
                        break;
                    }
            }

            // Every branch ends here, so the conversion to BitmapSource runs on each call,
            // including cache hits.
            return BitmapSourceCreator.FromBitmap(bitmap);
        }

        /// <summary>
        /// Fields mirror the shell's SHFILEINFO; the fixed string lengths determine Marshal.SizeOf,
        /// which is passed as the buffer size.
        /// </summary>
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public IntPtr iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }
    }
}
