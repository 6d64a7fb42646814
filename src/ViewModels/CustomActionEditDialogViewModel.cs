/*
 * Backs the dialog that edits a custom action, and builds the macro context menus for its
 * executable path, arguments and working directory fields. The constructor clones the given action
 * so the dialog edits only the copy, and Commit later writes the copy's configuration back onto
 * the original. The three public menu builders combine the private Add helpers in different
 * orders. Which file and directory items appear depends on MruItemKind, and the
 * executable-specific submenus are built from the macro definition's parameters, grouped and
 * ordered, with hidden executables left out. The imported MacroReplacementService and
 * ConfigurationService must be set before any menu builder is called, because each builder
 * dereferences them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Cyteno.Emaroo.Configuration;
using Cyteno.Emaroo.Helpers;
using Cyteno.Emaroo.MruProviders;
using Cyteno.Emaroo.Commands;
using Cyteno.Emaroo.Services;
using Cyteno.Emaroo.Services.Macros;


namespace Cyteno.Emaroo.ViewModels
{
    public class CustomActionEditDialogViewModel : ViewModel
    {
        /// <summary>
        /// The action passed to the constructor; only Commit writes to it, so closing the dialog
        /// without committing leaves it unchanged.
        /// </summary>
        private readonly CustomActionViewModel _originalCustomAction;
        private CustomActionViewModel _customAction;
        private string _dialogTitle;
        private string _windowTitle;
        private string _applicationName;
        private MruItemKind _mruItemKind;

        public CustomActionEditDialogViewModel(CustomActionViewModel customAction, string applicationName, MruItemKind mruItemKind)
        {
            _originalCustomAction = customAction;
            // Bindings edit this clone rather than the original, so edits stay out of the original
            // until Commit copies them across.
            CustomAction = customAction.Clone();
            ApplicationName = applicationName;
            MruItemKind = mruItemKind;
        }

        [Import]
        public IMacroReplacementService MacroReplacementService { get; set; }

        [Import]
        public IConfigurationService ConfigurationService { get; set; }

        public CustomActionViewModel CustomAction
        {
            get { return _customAction; }
            private set { SetValue(ref _customAction, value); }
        }

        /// <summary>
        /// Copies the edited clone's configuration onto the original action. Call it only when the
        /// user accepts; calling it again simply reapplies the clone's current state.
        /// </summary>
        public void Commit()
        {
            _originalCustomAction.SetConfiguration(CustomAction.GetConfiguration());
        }

        public string DialogTitle
        {
            get { return _dialogTitle; }
            set { SetValue(ref _dialogTitle, value); }
        }

        public string WindowTitle
        {
            get { return _windowTitle; }
            set { SetValue(ref _windowTitle, value); }
        }

        public string ApplicationName
        {
            get { return _applicationName; }
            private set { SetValue(ref _applicationName, value); }
        }

        public MruItemKind MruItemKind
        {
            get { return _mruItemKind; }
            private set { SetValue(ref _mruItemKind, value); }
        }

        /// <summary>
        /// Batch 0 holds the ExeFilePath and ExeDirPath submenus plus a DirPath item, which always
        /// uses the mixed-mode tooltip whatever the MruItemKind. Batch 1 is a single "Other"
        /// submenu holding the file items, another DirPath item and DirName.
        /// </summary>
        public IList<ContextMenuItemInfo> GetExecutablePathContextMenuItems()
        {
            var batch = 0;
            var configuration = ConfigurationService.GetConfiguration();

            var menuItems = new List<ContextMenuItemInfo>();

            AddExecutableSpecificMenuItems(menuItems, configuration, batch);
            menuItems.Add(CreateMenuItem(MacroKind.DirPath, "The full path of the directory / or the directory containing the file.", batch));

            // Raising the batch number marks where a new group starts, so the "Other" item is
            // tagged with batch 1 and the items before it with batch 0.
            batch++;

            var otherMenuItems = new List<ContextMenuItemInfo>();

            AddFileRelatedMenuItemsIfNecessary(otherMenuItems, batch);
            AddDirectoryPathMenuItems(otherMenuItems, batch);
            AddDirectoryNameMenuItems(otherMenuItems, batch);

            var otherItem = GetOtherMenuItem(otherMenuItems, batch);
            menuItems.Add(otherItem);

            return menuItems;
        }

        /// <summary>
        /// Uses the reverse layout of the executable path menu: the file and directory macros go in
        /// batch 0 at the top level, and the executable-specific submenus are tucked under "Other"
        /// in batch 1.
        /// </summary>
        public IEnumerable<ContextMenuItemInfo> GetArgumentsContextMenuItems()
        {
            var batch = 0;
            var configuration = ConfigurationService.GetConfiguration();

            var menuItems = new List<ContextMenuItemInfo>();

            AddFileRelatedMenuItemsIfNecessary(menuItems, batch);
            AddDirectoryPathMenuItems(menuItems, batch);
            AddDirectoryNameMenuItems(menuItems, batch);

            batch++;

            var otherMenuItems = new List<ContextMenuItemInfo>();

            AddExecutableSpecificMenuItems(otherMenuItems, configuration, batch);

            var otherItem = GetOtherMenuItem(otherMenuItems, batch);
            menuItems.Add(otherItem);

            return menuItems;
        }

        /// <summary>
        /// Offers only directory macros, DirPath and the ExeDirPath submenu, all in batch 0 and
        /// with no "Other" submenu.
        /// </summary>
        public IEnumerable<ContextMenuItemInfo> GetWorkingDirectoryContextMenuItems()
        {
            const int batch = 0;
            var configuration = ConfigurationService.GetConfiguration();

            var menuItems = new List<ContextMenuItemInfo>();

            AddDirectoryPathMenuItems(menuItems, batch);
            AddExecutableDirPathMenuItems(menuItems, configuration, batch);

            return menuItems;
        }

        /// <summary>
        /// Adds exactly one DirPath item, and only its tooltip changes with the kind. An
        /// MruItemKind value outside File, Directory and Mixed throws.
        /// </summary>
        private void AddDirectoryPathMenuItems(List<ContextMenuItemInfo> menuItems, int batch)
        {
            switch (MruItemKind)
            {
                case MruItemKind.File:
                    menuItems.Add(CreateMenuItem(MacroKind.DirPath, "The full path of the directory containing the file.", batch));
                    break;

                case MruItemKind.Directory:
                    menuItems.Add(CreateMenuItem(MacroKind.DirPath, "The full path of the directory.", batch));
                    break;

                case MruItemKind.Mixed:
                    menuItems.Add(CreateMenuItem(MacroKind.DirPath, "The full path of the directory / or the directory containing the file.", batch));
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private static void AddDirectoryNameMenuItems(List<ContextMenuItemInfo> menuItems, int batch)
        {
            menuItems.Add(CreateMenuItem(MacroKind.DirName, "The name of the directory.", batch));
        }

        /// <summary>
        /// File adds FilePath, FileName, FileNameWithoutExtension and FileExt. Mixed adds the same
        /// four plus FileOrDirPath right after FilePath, and appends a note that the value is empty
        /// for a directory. For example, the FilePath tooltip reads "The full path of the file (if
        /// the currently selected item is a file; empty otherwise)." Directory adds nothing.
        /// </summary>
        private void AddFileRelatedMenuItemsIfNecessary(IList<ContextMenuItemInfo> menuItems, int batch)
        {
            var mixedModeSuffix = MruItemKind == MruItemKind.Mixed ? " (if the currently selected item is a file; empty otherwise)." : ".";

            switch (MruItemKind)
            {
                case MruItemKind.File:
                case MruItemKind.Mixed:
                    menuItems.Add(CreateMenuItem(MacroKind.FilePath, "The full path of the file" + mixedModeSuffix, batch));

                    if (MruItemKind == MruItemKind.Mixed)
                    {
                        menuItems.Add(CreateMenuItem(MacroKind.FileOrDirPath, "The full path of the file if the currently selected item is a file, the full path of the directory otherwise", batch));
                    }

                    menuItems.Add(CreateMenuItem(MacroKind.FileName, "The file name with extension" + mixedModeSuffix, batch));
                    menuItems.Add(CreateMenuItem(MacroKind.FileNameWithoutExtension, "The file name without extension" + mixedModeSuffix, batch));
                    menuItems.Add(CreateMenuItem(MacroKind.FileExt, "The extension including the period" + mixedModeSuffix, batch));
                    break;

                case MruItemKind.Directory:
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// ExeFilePath is added first, then ExeDirPath, and this order is the order they appear in
        /// the menu.
        /// </summary>
        private void AddExecutableSpecificMenuItems(IList<ContextMenuItemInfo> menuItems, ConfigurationSettings configuration, int batch)
        {
            AddExecutableFilePathMenuItems(menuItems, configuration, batch);
            AddExecutableDirPathMenuItems(menuItems, configuration, batch);
        }

        private void AddExecutableDirPathMenuItems(IList<ContextMenuItemInfo> menuItems, ConfigurationSettings configuration, int batch)
        {
            menuItems.Add(GetExecutableSpecificMenuItem(configuration, MacroKind.ExeDirPath, "The full path of the directory containing", batch));
        }

        private void AddExecutableFilePathMenuItems(IList<ContextMenuItemInfo> menuItems, ConfigurationSettings configuration, int batch)
        {
            menuItems.Add(GetExecutableSpecificMenuItem(configuration, MacroKind.ExeFilePath, "The full path of", batch));
        }

        /// <summary>
        /// Returns a submenu named after macroKind. Its first entry, in sub-batch 0, is the bare
        /// macro, for example "$(ExeDirPath)", and its tooltip names ApplicationName as the current
        /// tab's executable. Every entry added after that goes in sub-batch 1.
        /// </summary>
        private ContextMenuItemInfo GetExecutableSpecificMenuItem(ConfigurationSettings configuration, MacroKind macroKind, string toolTipDescriptionPrefix, int batch)
        {
            var subItemBatch = 0;
            var exeSpecificSubItems = new List<ContextMenuItemInfo>
                {
                    CreateMenuItem("(Executable of current tab)", string.Format("$({0})", macroKind), toolTipDescriptionPrefix + " the executable of the current tab" + "\n" + "(here: " + ApplicationName + ")", subItemBatch)
                };

            subItemBatch++;

            // If the definition is not an ExecutableSpecificMacroDefinition, the submenu keeps
            // only the current-tab entry.
            if (MacroReplacementService.GetMacroDefinition(macroKind) is ExecutableSpecificMacroDefinition macroDefinition)
            {
                // Local function that appends one leaf item for a product or family parameter to
                // exeSpecificSubItems, using the captured macroKind, prefix and sub-batch.
                void AddProductOrFamilyMenuItem(ParameterInfo parameterInfo)
                {
                    var displayName = GetDisplayName(parameterInfo.Parameter);

                    exeSpecificSubItems.Add(CreateMenuItem(displayName, MacroHelper.GetMacroUsageText(macroKind, parameterInfo.Parameter), toolTipDescriptionPrefix + " the executable of" + "\n" + displayName, subItemBatch));
                }

                // Builds a nested submenu for one group. It pairs each parameter with its menu
                // text and tooltip text, drops any parameter equal to the Id of a hidden
                // executable, sorts the rest by MacroId.GetIndex and turns each into an item that
                // carries that parameter's own Batch.
                void AddGroupMenuItem(ParameterGroupInfo groupInfo)
                {
                    var subMenuItems = (from pi in groupInfo.ParameterInfos
                                        let displayNameInMenuItem = GetDisplayNameInMenuItem(pi.Parameter)
                                        select (ParameterInfo: pi, DisplayNameInMenuItem: displayNameInMenuItem)).Select(entry =>
                    {
                        return (
                            ParameterInfo: entry.ParameterInfo,
                            DisplayNameInMenuItem: entry.DisplayNameInMenuItem,
                            DisplayNameInToolTip: GetDisplayNameInToolTip(entry.ParameterInfo.Parameter));
                    }).Where(entry =>
                    {
                        var hiddenProductIds = from hiddenExecutable in configuration.HiddenExecutables
                                               select hiddenExecutable.Id;

                        // All returns true on an empty sequence, so when there are no hidden
                        // executables no parameter is filtered out.
                        return hiddenProductIds.All(hiddenProductId => hiddenProductId != entry.ParameterInfo.Parameter);
                    }).OrderBy(entry => MacroId.GetIndex(entry.ParameterInfo.Parameter)).Select(entry =>
                    {
                        return CreateMenuItem(entry.DisplayNameInMenuItem, MacroHelper.GetMacroUsageText(macroKind, entry.ParameterInfo.Parameter), toolTipDescriptionPrefix + " the executable of" + "\n" + entry.DisplayNameInToolTip, entry.ParameterInfo.Batch);
                    });

                    var groupMenuItem = new ContextMenuItemInfo(groupInfo.GroupName, subMenuItems) { Batch = subItemBatch };
                    exeSpecificSubItems.Add(groupMenuItem);
                }

                // Groups arrive in ProductGroupName order. Parameters whose group name is empty
                // are never shown.
                foreach (var group in GetGroupInfo(macroDefinition.GetAllParameterInfos()))
                {
                    if (string.IsNullOrEmpty(group.GroupName))
                    {
                        continue;
                    }

                    // A group of one becomes a single leaf item. A group of two becomes a submenu
                    // only when both parameters are family ids; otherwise only the first parameter
                    // is shown, as a leaf, and the second is dropped. A group of three or more
                    // always becomes a submenu.
                    switch (group.ParameterInfos.Count)
                    {
                        case 0:
                            continue;

                        case 1:
                            AddProductOrFamilyMenuItem(group.ParameterInfos[0]);
                            continue;

                        case 2:
                            var firstParameterInfo = group.ParameterInfos[0];
                            var secondParameterInfo = group.ParameterInfos[1];

                            if (ProductFamilyId.IsFamilyId(firstParameterInfo.Parameter) && ProductFamilyId.IsFamilyId(secondParameterInfo.Parameter))
                            {
                                AddGroupMenuItem(group);
                            }
                            else
                            {
                                AddProductOrFamilyMenuItem(firstParameterInfo);
                            }

                            continue;

                        default:
                            AddGroupMenuItem(group);
                            continue;
                    }
                }
            }

            return new ContextMenuItemInfo(macroKind.ToString(), exeSpecificSubItems) { Batch = batch };
        }

        /// <summary>
        /// Uses the product display name when one exists, and otherwise falls back to the family
        /// display name.
        /// </summary>
        private static string GetDisplayName(string productOrFamilyId)
        {
            var displayName = ProductName.GetDisplayName(productOrFamilyId);

            if (!string.IsNullOrEmpty(displayName))
            {
                return displayName;
            }

            return ProductFamilyId.GetDisplayName(productOrFamilyId);
        }

        /// <summary>
        /// For a family, the menu text reads "(Newest version of &lt;family&gt;)", which marks it
        /// apart from specific products.
        /// </summary>
        private static string GetDisplayNameInMenuItem(string productOrFamilyId)
        {
            var displayName = ProductName.GetDisplayName(productOrFamilyId);

            if (!string.IsNullOrEmpty(displayName))
            {
                return displayName;
            }

            return "(Newest version of " + ProductFamilyId.GetDisplayName(productOrFamilyId) + ")";
        }

        /// <summary>
        /// Same fallback as the menu text, but worded to follow "the executable of" in the tooltip,
        /// for example "the newest version of &lt;family&gt;".
        /// </summary>
        private static string GetDisplayNameInToolTip(string productOrFamilyId)
        {
            var displayName = ProductName.GetDisplayName(productOrFamilyId);

            if (!string.IsNullOrEmpty(displayName))
            {
                return displayName;
            }

            return "the newest version of " + ProductFamilyId.GetDisplayName(productOrFamilyId);
        }

        /// <summary>
        /// Buckets the parameters by GroupName, keeping their input order within each bucket, then
        /// orders the buckets by ProductGroupName.GetGroupIndex. A null GroupName makes the
        /// dictionary lookup throw. Every bucket it returns holds at least one parameter.
        /// </summary>
        private static ParameterGroupInfo[] GetGroupInfo(IEnumerable<ParameterInfo> parameterInfos)
        {
            var result = new Dictionary<string, ParameterGroupInfo>();

            foreach (var parameterInfo in parameterInfos)
            {
                if (!result.TryGetValue(parameterInfo.GroupName, out ParameterGroupInfo info))
                {
                    info = new ParameterGroupInfo(parameterInfo.GroupName);
                    result[parameterInfo.GroupName] = info;
                }

                info.ParameterInfos.Add(parameterInfo);
            }

            return result.OrderBy(keyValuePair => ProductGroupName.GetGroupIndex(keyValuePair.Key)).Select(keyValuePair => keyValuePair.Value).ToArray();
        }

        /// <summary>
        /// A mutable bucket of parameters that share a group name; GetGroupInfo fills its list as
        /// it goes.
        /// </summary>
        private class ParameterGroupInfo
        {
            public ParameterGroupInfo(string groupName)
            {
                GroupName = groupName;
                ParameterInfos = new List<ParameterInfo>();
            }

            public string GroupName { get; }
            public List<ParameterInfo> ParameterInfos { get; }
        }

        /// <summary>
        /// The display text is the macro kind's name, and the tooltip title and command parameter
        /// are both its usage text.
        /// </summary>
        private static ContextMenuItemInfo CreateMenuItem(MacroKind macroKind, string description, int batch)
        {
            return CreateMenuItem(macroKind.ToString(), MacroHelper.GetMacroUsageText(macroKind), description, batch);
        }

        private static ContextMenuItemInfo CreateMenuItem(string displayText, string macro, string description, int batch)
        {
            // The command parameter is the same macro text that is shown as the tooltip title.
            return new ContextMenuItemInfo(displayText) { TooltipTitle = macro, TooltipDescription = description, CommandParameter = macro, Batch = batch };
        }

        /// <summary>
        /// Wraps the given items in a submenu labelled "Other" at the given batch.
        /// </summary>
        private static ContextMenuItemInfo GetOtherMenuItem(List<ContextMenuItemInfo> otherMenuItems, int batch)
        {
            return new ContextMenuItemInfo("Other", otherMenuItems) { Batch = batch };
        }
    }
}
