/*
 * Deletes the selected item's administrator marker file and then sets the item's preference to
 * Suppressed. The command is offered only while the item demands elevation and its marker file
 * exists and is not read-only. Because CanExecute is queried often, any marker path whose check
 * threw is refused from then on without touching the disk again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using Cyteno.Emaroo.Helpers;

namespace Cyteno.Emaroo.Commands.Implementations
{
    /// <summary>
    /// Takes back the mark that has the selected item opened as administrator.
    /// </summary>
    [Export]
    public class RemoveAlwaysOpenAsAdminMarkerCommand : SelectedMruItemCommand
    {
        /// <summary>
        /// Marker paths whose check threw, so the frequent CanExecute calls do not retry them.
        /// </summary>
        private readonly HashSet<string> _markerFilesThatCouldNotBeAccessed = new HashSet<string>();

        protected override void DoExecute()
        {
            var mruItem = GetSelectedMruItem();
            if (mruItem == null)
            {
                return;
            }

            // The item is changed only when the helper reports success, so a failed removal leaves
            // the item marked Demanded.
            if (MarkerFileHelper.RemoveAdminRightsMarker(mruItem.FullItemPath, mruItem.Kind))
            {
                mruItem.AdminRightsPreference = AdminRightsPreference.Suppressed;
            }
        }

        protected override bool DoCanExecute()
        {
            var mruItem = GetSelectedMruItem();
            // Items not marked Demanded have no mark to take back, so the file system is not
            // touched for them.
            if (mruItem == null || mruItem.AdminRightsPreference != AdminRightsPreference.Demanded)
            {
                return false;
            }

            return CanMarkerFileBeRemoved(mruItem);
        }

        [DebuggerStepThrough]
        private bool CanMarkerFileBeRemoved(MruItemViewModel mruItem)
        {
            string markerFilePath = MarkerFileHelper.GetAdminRightsMarkerFilePath(mruItem.FullItemPath, mruItem.Kind);
            // A path that failed once stays refused for the life of this command object, even if
            // access becomes possible later.
            if (_markerFilesThatCouldNotBeAccessed.Contains(markerFilePath))
            {
                return false;
            }

            try
            {
                var markerFileInfo = new FileInfo(markerFilePath);
                // The && short-circuits, so IsReadOnly is read only for an existing file. A
                // read-only marker counts as not removable.
                return markerFileInfo.Exists && !markerFileInfo.IsReadOnly;
            }
            catch (Exception)
            {
                // Any exception, for example from a malformed path or from denied access, is
                // cached here and answered with false.
                _markerFilesThatCouldNotBeAccessed.Add(markerFilePath);
                return false;
            }
        }
    }
}
