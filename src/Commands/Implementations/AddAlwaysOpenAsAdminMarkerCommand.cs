using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using Cyteno.Emaroo.Helpers;
using Cyteno.Emaroo.Services;

namespace Cyteno.Emaroo.Commands.Implementations
{
    /// <summary>
    /// Marks the selected item to be opened as administrator from now on.
    /// </summary>
    [Export]
    public class AddAlwaysOpenAsAdminMarkerCommand : SelectedMruItemCommand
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

            MarkerFileHelper.AddAdminRightsMarker(mruItem.FullItemPath, mruItem.Kind);
            mruItem.AdminRightsPreference = AdminRightsPreference.Demanded;
        }

        /// <summary>
        /// Only existing items whose preference is known and not yet demanded.
        /// </summary>
        protected override bool DoCanExecute()
        {
            var mruItem = GetSelectedMruItem();
            if (mruItem == null || mruItem.AdminRightsPreference != AdminRightsPreference.Suppressed
                || (mruItem.ItemState & FileSystemItemState.Exists) != FileSystemItemState.Exists)
            {
                return false;
            }

            return CanMarkerFileBeCreated(mruItem);
        }

        [DebuggerStepThrough]
        private bool CanMarkerFileBeCreated(MruItemViewModel mruItem)
        {
            string markerFilePath = MarkerFileHelper.GetAdminRightsMarkerFilePath(mruItem.FullItemPath, mruItem.Kind);
            if (_markerFilesThatCouldNotBeAccessed.Contains(markerFilePath))
            {
                return false;
            }

            try
            {
                var markerFileInfo = new FileInfo(markerFilePath);
                return !markerFileInfo.Exists || !markerFileInfo.IsReadOnly;
            }
            catch (Exception)
            {
                _markerFilesThatCouldNotBeAccessed.Add(markerFilePath);
                return false;
            }
        }
    }
}
