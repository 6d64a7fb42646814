using System;
using System.Windows.Media;
using Cyteno.Emaroo.Commands;
using Cyteno.Emaroo.Helpers;
using Cyteno.Emaroo.MruProviders;
using Cyteno.Emaroo.Services;
using Cyteno.Emaroo.ViewModels;

namespace Cyteno.Emaroo
{
    /// <summary>
    /// One entry of a most recently used list. Its file and directory states are worked out
    /// lazily: the first read of an unknown state raises FileStateRequired or
    /// DirectoryStateRequired, whose handler (the provider) determines it in the background.
    /// </summary>
    public class MruItemViewModel : ViewModel
    {
        private MruItemKind _kind;
        private string _localName;
        private string _parentPath;
        private FileSystemItemState _fileState;
        private FileSystemItemState _directoryState;
        private AdminRightsPreference _adminRightsPreference;
        private bool _isFileStateRequested;
        private bool _isDirectoryStateRequested;

        /// <summary>
        /// An ImageSource, kept as object so that the class loads where WPF does not exist.
        /// </summary>
        private object _icon;

        public MruItemViewModel(bool isUri)
        {
            IsUri = isUri;
        }

        public event EventHandler FileStateRequired;

        public event EventHandler DirectoryStateRequired;

        public bool IsUri { get; }

        public MruItemKind Kind
        {
            get { return _kind; }
            set { SetValue(ref _kind, value); }
        }

        /// <summary>
        /// The item as the application stored it.
        /// </summary>
        public string RawValue { get; set; }

        public string FullItemPath { get; set; }

        public string LocalName
        {
            get { return _localName; }
            set { SetValue(ref _localName, value, () => RaiseChanged(nameof(LocalNameDisplayText))); }
        }

        public string ParentPath
        {
            get { return _parentPath; }
            set { SetValue(ref _parentPath, value, () => RaiseChanged(nameof(ParentPathDisplayText))); }
        }

        public string LocalNameDisplayText => GetDisplayText(LocalName);

        public string ParentPathDisplayText => GetDisplayText(ParentPath);

        public FileSystemItemState FileState
        {
            get
            {
                if (_fileState == FileSystemItemState.Unknown && !_isFileStateRequested)
                {
                    _isFileStateRequested = RaiseStateRequired(FileStateRequired);
                }

                return _fileState;
            }
            set { SetValue(ref _fileState, value, () => RaiseChanged(nameof(ItemState))); }
        }

        public FileSystemItemState DirectoryState
        {
            get
            {
                if (_directoryState == FileSystemItemState.Unknown && !_isDirectoryStateRequested)
                {
                    _isDirectoryStateRequested = RaiseStateRequired(DirectoryStateRequired);
                }

                return _directoryState;
            }
            set { SetValue(ref _directoryState, value, () => RaiseChanged(nameof(ItemState))); }
        }

        /// <summary>
        /// The state of the item itself: the directory state of a directory, else the file state.
        /// </summary>
        public FileSystemItemState ItemState => Kind == MruItemKind.Directory ? DirectoryState : FileState;

        public AdminRightsPreference AdminRightsPreference
        {
            get { return _adminRightsPreference; }
            set { SetValue(ref _adminRightsPreference, value); }
        }

        public ImageSource Icon
        {
            get { return (ImageSource)_icon; }
            set { SetValue(ref _icon, value, nameof(Icon)); }
        }

        /// <summary>
        /// A request counts as made only when someone handles it, so a state read before the
        /// provider hooks the item up is requested again later.
        /// </summary>
        private bool RaiseStateRequired(EventHandler handler)
        {
            if (handler == null)
            {
                return false;
            }

            handler(this, EventArgs.Empty);
            return true;
        }

        private static string GetDisplayText(string text)
        {
            return ObfuscationHelper.ObfuscationEnabled ? ObfuscationHelper.Obfuscate(text) : text;
        }
    }
}
