/*
 * Unhides the selected MRU file or directory by deleting its hide-in-list marker through
 * MarkerFileHelper. If the removal succeeds, the item is marked as existing again. The command is
 * enabled only for an item currently shown as hidden whose marker file exists and is writable.
 * Paths whose probe threw are remembered per instance and keep the command disabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using Cyteno.Emaroo.Helpers;
using Cyteno.Emaroo.MruProviders;
using Cyteno.Emaroo.Services;
using Cyteno.Emaroo.ViewModels;

namespace Cyteno.Emaroo.Commands.Implementations
{
    [Export]
    public class RemoveHideInListMarkerCommand : SelectedMruItemCommand
    {
        private readonly Dictionary<string, bool> _markerFilesThatCouldNotBeAccessed
            = new Dictionary<string, bool>();

        protected override void DoExecute()
        {
            var mruItem = GetSelectedMruItem();
            if (mruItem == null)
            {
                return;
            }

            bool isRemoved = MarkerFileHelper.RemoveHideInListMarker(mruItem.FullItemPath, mruItem.Kind);
            // When the helper reports that nothing was removed, the item's state is left as it
            // was.
            if (isRemoved)
            {
                switch (mruItem.Kind)
                {
                    case MruItemKind.File:
                        mruItem.FileState = FileSystemItemState.Exists;
                        break;
                    case MruItemKind.Directory:
                        mruItem.DirectoryState = FileSystemItemState.Exists;
                        break;
                }
            }
        }

        protected override bool DoCanExecute()
        {
            var mruItem = GetSelectedMruItem();
            if (mruItem == null
                || mruItem.ItemState != FileSystemItemState.ExistsButIsHidden)
            {
                return false;
            }

            return CanMarkerFileBeRemoved(mruItem);
        }

        [DebuggerStepThrough]
        private bool CanMarkerFileBeRemoved(MruItemViewModel mruItem)
        {
            string markerFilePath = MarkerFileHelper.GetHideInListMarkerFilePath(mruItem.FullItemPath, mruItem.Kind);
            var canBeAccessed = false;

            try
            {
                // Serves only as a set of paths. After one failed probe, the path is refused
                // without touching the file system again.
                if (_markerFilesThatCouldNotBeAccessed.ContainsKey(markerFilePath))
                {
                    return false;
                }

                var markerFileInfo = new FileInfo(markerFilePath);
                // Unlike the hide command, a missing marker file means there is nothing to remove,
                // so it counts as not removable.
                canBeAccessed = (markerFileInfo.Exists && !markerFileInfo.IsReadOnly);
            }
            catch (Exception)
            {
                _markerFilesThatCouldNotBeAccessed[markerFilePath] = false; // just make it a known item - no matter the value
            }

            return canBeAccessed;
        }
    }
}
