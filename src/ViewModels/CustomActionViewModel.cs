/*
 * Wraps one CustomActionConfiguration for editing and tracks whether the edited values differ from
 * the configuration it was built from. The constructor and SetConfiguration copy the configuration
 * into notifying properties, normalising the executable path, arguments and item kind on the way
 * in. Each editable setter passes UpdateIsModified as the callback to SetValue, and that method
 * recomputes IsModified and Timestamp against the stored configuration. GetConfiguration hands
 * back that stored object while nothing differs, or builds a fresh one from the current state. The
 * rest covers expand state for IExpandable and checks on which path macros the action uses.
 */
using System;
using System.Linq;
using Cyteno.Emaroo.Configuration;
using Cyteno.Emaroo.Helpers;

namespace Cyteno.Emaroo.ViewModels
{
    public class CustomActionViewModel : ViewModel, IExpandable
    {
        /// <summary>
        /// The baseline used by UpdateIsModified and returned by GetConfiguration while unmodified.
        /// It is set only in the constructor, so even the public SetConfiguration compares new
        /// values against this original object.
        /// </summary>
        private readonly CustomActionConfiguration _committedConfiguration;
        /// <summary>
        /// True only while SetConfiguration copies fields, so that UpdateIsModified returns early
        /// for each setter it triggers.
        /// </summary>
        private bool _suppressChangeEvents;
        /// <summary>
        /// Index and ProductId are neither read from nor written to the configuration, and they
        /// play no part in the modification check.
        /// </summary>
        private int? _index;
        private string _productId;

        /// <summary>
        /// Starts from an empty configuration, so the committed baseline is that empty object.
        /// </summary>
        public CustomActionViewModel() : this(new CustomActionConfiguration())
        {
        }

        public CustomActionViewModel(CustomActionConfiguration customAction)
        {
            _committedConfiguration = customAction;
            // Change events are suppressed here, so loading leaves IsModified false and Timestamp
            // equal to the configuration's own timestamp.
            SetConfiguration(customAction, suppressChangeEvents: true);
        }

        /// <summary>
        ///     Creates a clone of the given configuration, with a new Id.
        ///     This is useful because new Id's are ensured to be unique across multiple
        ///     system and Emaroo-User-Settings "domains" (see <see cref="UserSettingsStorage.StorageFilePath" />).
        /// </summary>
        public static CustomActionViewModel CreateInstanceWithNewId(CustomActionConfiguration template,
            string newId = null)
        {
            // Id is replaced on the object returned by template.Clone(), and that object becomes
            // the new view model's committed configuration.
            var customAction = template.Clone();
            customAction.Id = newId ?? CustomActionConfiguration.GetNewId();
            return new CustomActionViewModel(customAction);
        }

        public int? Index
        {
            get => _index;
            set => SetValue(ref _index, value);
        }

        public string ProductId
        {
            get => _productId;
            set => SetValue(ref _productId, value);
        }

        private void SetConfiguration(CustomActionConfiguration customAction, bool suppressChangeEvents)
        {
            try
            {
                _suppressChangeEvents = suppressChangeEvents;

                Id = customAction.Id;
                Timestamp = customAction.Timestamp;
                DisplayName = customAction.DisplayName;
                // Strips any leading or trailing double or single quotes, so a stored value of
                // "C:\x.exe" wrapped in quotes is held without them.
                ExecutablePath = customAction.ExecutablePath?.Trim('\"', '\'');
                // Arguments are trimmed, and a value that is a single path macro is wrapped in
                // quotes.
                Arguments = SurroundWithQuotesIfNecessary(customAction.Arguments);
                WorkingDirectory = customAction.WorkingDirectory;
                RunAsAdministrator = customAction.RunAsAdministrator;
                KeepWindowOpen = customAction.KeepWindowOpen;
                // Any value other than "file" or "directory", including null, becomes Any.
                SupportedItemKind = ParseSupportedItemKind(customAction.SupportedItemKind);
                MinVersion = customAction.MinVersion;
                TooltipTitle = customAction.TooltipTitle;
                TooltipDescription = customAction.TooltipDescription;
            }
            finally
            {
                // Always resets to false, whatever the flag held before, even if a setter throws.
                _suppressChangeEvents = false;
            }
        }

        private static string SurroundWithQuotesIfNecessary(string textContainingMacros)
        {
            // Case-insensitive, so the macro counts whatever case the user typed.
            bool TextConsistsOnlyOfMacro(string s, MacroKind macroKind)
            {
                return s.Equals(MacroHelper.GetMacroUsageText(macroKind), StringComparison.OrdinalIgnoreCase);
            }

            if (textContainingMacros == null)
                return null;
            // Trimming comes first, so leading and trailing spaces around a lone macro still
            // match, and the result has no outer spaces.
            var result = textContainingMacros.Trim();
            // when having only a macro (such as $(DirPath), then we add quotes to support paths containing spaces
            if (TextConsistsOnlyOfMacro(result, MacroKind.DirPath) ||
                TextConsistsOnlyOfMacro(result, MacroKind.FilePath) ||
                TextConsistsOnlyOfMacro(result, MacroKind.FileOrDirPath) ||
                TextConsistsOnlyOfMacro(result, MacroKind.ExeDirPath) ||
                TextConsistsOnlyOfMacro(result, MacroKind.ExeFilePath))
            {
                // Only the exact whole text is quoted: a lone macro M becomes "M" in quotes, while
                // "M extra" or a value already in quotes is left as it is.
                result = "\"" + result + "\"";
            }

            return result;
        }

        private static CustomActionSupportedItemKind ParseSupportedItemKind(string text)
        {
            // Lower-cases and trims before matching, so " File " maps to File; null reaches the
            // default branch through the ?. operator.
            switch (text?.ToLower().Trim())
            {
                case "file":
                    return CustomActionSupportedItemKind.File;
                case "directory":
                    return CustomActionSupportedItemKind.Directory;
                default:
                    return CustomActionSupportedItemKind.Any;
            }
        }

        private string GetSupportedItemKindAsText(CustomActionSupportedItemKind itemKind)
        {
            switch (itemKind)
            {
                case CustomActionSupportedItemKind.File:
                    return "file";
                case CustomActionSupportedItemKind.Directory:
                    return "directory";
                case CustomActionSupportedItemKind.Any:
                    return "any";
                default:
                    // Only reachable for enum values outside the three named members.
                    throw new ArgumentOutOfRangeException(nameof(itemKind), itemKind, null);
            }
        }

        private bool _isModified;

        public bool IsModified
        {
            get => _isModified;
            set => SetValue(ref _isModified, value);
        }

        private void UpdateIsModified()
        {
            // Skips the comparison while SetConfiguration is copying fields.
            if (_suppressChangeEvents)
                return;

            // Id, Timestamp and MinVersion are not compared, so changing only those never makes
            // the action count as modified.
            var isModifiedNewValue =
                !string.Equals(_committedConfiguration.DisplayName, DisplayName, StringComparison.Ordinal) ||
                !string.Equals(_committedConfiguration.ExecutablePath, ExecutablePath, StringComparison.Ordinal) ||
                !string.Equals(_committedConfiguration.Arguments, Arguments, StringComparison.Ordinal) ||
                !string.Equals(_committedConfiguration.WorkingDirectory, WorkingDirectory, StringComparison.Ordinal) ||
                _committedConfiguration.RunAsAdministrator != RunAsAdministrator ||
                _committedConfiguration.KeepWindowOpen != KeepWindowOpen ||
                ParseSupportedItemKind(_committedConfiguration.SupportedItemKind) != SupportedItemKind ||
                !string.Equals(_committedConfiguration.TooltipTitle, TooltipTitle, StringComparison.Ordinal) ||
                !string.Equals(_committedConfiguration.TooltipDescription, TooltipDescription, StringComparison.Ordinal);

            // While modified, every tracked edit stamps a fresh timestamp; undoing all differences
            // restores the committed timestamp.
            Timestamp = isModifiedNewValue ? TimestampHelper.GetTimestamp() : _committedConfiguration.Timestamp;
            IsModified = isModifiedNewValue;
        }

        public string Id { get; set; }

        private string _timestamp;

        public string Timestamp
        {
            get => _timestamp;
            // Assigned directly rather than through SetValue, so the setter also recomputes
            // TimestampAsDisplayText whenever the timestamp is assigned.
            set
            {
                _timestamp = value;
                TimestampAsDisplayText = TimestampHelper.GetDisplayTextFromTimestamp(value);
            }
        }

        public string TimestampAsDisplayText { get; set; }

        private string _displayName;

        public string DisplayName
        {
            get => _displayName;
            // Null is stored as an empty string; the string setters below follow the same rule.
            set => SetValue(ref _displayName, value ?? string.Empty, UpdateIsModified);
        }

        private string _executablePath;

        public string ExecutablePath
        {
            get => _executablePath;
            set => SetValue(ref _executablePath, value ?? string.Empty, UpdateIsModified);
        }

        private string _workingDirectory;

        public string WorkingDirectory
        {
            get => _workingDirectory;
            set => SetValue(ref _workingDirectory, value ?? string.Empty, UpdateIsModified);
        }

        private string _arguments;

        public string Arguments
        {
            get => _arguments;
            set => SetValue(ref _arguments, value ?? string.Empty, UpdateIsModified);
        }

        private bool _runAsAdministrator;

        public bool RunAsAdministrator
        {
            get => _runAsAdministrator;
            set => SetValue(ref _runAsAdministrator, value, UpdateIsModified);
        }

        private bool _keepWindowOpen;

        public bool KeepWindowOpen
        {
            get => _keepWindowOpen;
            set => SetValue(ref _keepWindowOpen, value, UpdateIsModified);
        }

        private CustomActionSupportedItemKind _supportedItemKind;

        public CustomActionSupportedItemKind SupportedItemKind
        {
            get => _supportedItemKind;
            set => SetValue(ref _supportedItemKind, value, UpdateIsModified);
        }

        private string _minVersion;

        public string MinVersion
        {
            get => _minVersion;
            // Triggers UpdateIsModified like the other setters, even though MinVersion is not one
            // of the compared fields.
            set => SetValue(ref _minVersion, value ?? string.Empty, UpdateIsModified);
        }

        private string _tooltipTitle;

        public string TooltipTitle
        {
            get => _tooltipTitle;
            set => SetValue(ref _tooltipTitle, value ?? string.Empty, UpdateIsModified);
        }

        private string _tooltipDescription;

        public string TooltipDescription
        {
            get => _tooltipDescription;
            set => SetValue(ref _tooltipDescription, value ?? string.Empty, UpdateIsModified);
        }

        private bool _isExpanded;

        public bool IsExpanded
        {
            get => _isExpanded;
            // Raises IsExpandedChanged through the SetValue callback.
            set => SetValue(ref _isExpanded, value, HandleIsExpandedChanged);
        }

        private void HandleIsExpandedChanged()
        {
            IsExpandedChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler<EventArgs> IsExpandedChanged;

        /// <summary>
        /// Expansion is never locked: the getter returns false, and assigned values are ignored.
        /// </summary>
        public bool IsExpandedLocked { get => false; set { }  }

        /// <summary>
        /// Handlers are discarded because the locked state never changes.
        /// </summary>
        public event EventHandler<EventArgs> IsExpandedLockedChanged { add { } remove { } }

        public CustomActionConfiguration GetConfiguration()
        {
            // Unmodified view models return the committed instance itself rather than building a
            // new object.
            return IsModified ? CreateNewConfigurationFromCurrentState() : _committedConfiguration;
        }

        public void SetConfiguration(CustomActionConfiguration customAction)
        {
            // Setters run with change events enabled, so every differing field is compared against
            // the original committed configuration, not against the one passed in.
            SetConfiguration(customAction, suppressChangeEvents: false);
        }

        private CustomActionConfiguration CreateNewConfigurationFromCurrentState()
        {
            // Applies the same quote trimming and argument quoting as loading, gives the new
            // object a fresh timestamp, and keeps the existing Id.
            var customAction = new CustomActionConfiguration
            {
                Id = Id,
                Timestamp = TimestampHelper.GetTimestamp(),
                DisplayName = DisplayName,
                ExecutablePath = ExecutablePath?.Trim('\"', '\''),
                Arguments = SurroundWithQuotesIfNecessary(Arguments),
                WorkingDirectory = WorkingDirectory,
                RunAsAdministrator = RunAsAdministrator,
                KeepWindowOpen = KeepWindowOpen,
                SupportedItemKind = GetSupportedItemKindAsText(SupportedItemKind),
                TooltipTitle = TooltipTitle,
                TooltipDescription = TooltipDescription
            };

            // MinVersion is not copied from this view model; the new object is passed to
            // ConfigurationUpgrade.AdjustMinVersion before it is returned.
            ConfigurationUpgrade.AdjustMinVersion(customAction);

            return customAction;
        }

        public CustomActionViewModel Clone()
        {
            // Keeps the same Id. An unmodified clone has the committed instance as its own
            // baseline, while a modified one starts from a newly built configuration.
            return new CustomActionViewModel(GetConfiguration());
        }

        /// <summary>
        ///     Provides whether the custom-action configuration contains $(File...) macros,
        ///     and no file-or-directory macro.
        /// </summary>
        public bool RequiresFileMacros()
        {
            var combinedText = GetCombinedTextThatMayContainMacros();
            // string.Contains is ordinal and case-sensitive here, so "$(file" would not match. Any
            // use of the file-or-directory macro makes this false.
            return combinedText.Contains("$(File") &&
                   !combinedText.Contains(MacroHelper.GetMacroUsageText(MacroKind.FileOrDirPath));
        }

        public bool RequiresDirMacros()
        {
            var combinedText = GetCombinedTextThatMayContainMacros();
            // Can be true together with RequiresFileMacros when the text holds both a "$(File" and
            // a "$(Dir" macro.
            return combinedText.Contains("$(Dir") || combinedText.Contains(MacroHelper.GetMacroUsageText(MacroKind.FileOrDirPath));
        }

        private string GetCombinedTextThatMayContainMacros()
        {
            // The "|" separators stop the end of one field and the start of the next from forming
            // a macro prefix across the boundary.
            return $"{Arguments}|{ExecutablePath}|{WorkingDirectory}";
        }

        public static string GetNewId()
        {
            return CustomActionConfiguration.GetNewId();
        }
    }
}
