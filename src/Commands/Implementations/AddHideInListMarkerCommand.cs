/*
 * Hides the selected MRU file or directory by writing a hide-in-list marker through
 * MarkerFileHelper. It then updates the item's state so the list reflects the change without a
 * reload. The command is enabled only for an item that currently exists and is not already hidden,
 * and only while the marker file's location looks writable. Paths whose probe threw are remembered
 * per instance and stay disabled from then on.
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
    public class AddHideInListMarkerCommand : SelectedMruItemCommand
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

            MarkerFileHelper.AddHideInListMarker(mruItem.FullItemPath, mruItem.Kind);

            // Other kinds keep their state unchanged.
            switch (mruItem.Kind)
            {
                case MruItemKind.File:
                    mruItem.FileState = FileSystemItemState.ExistsButIsHidden;
                    break;
                case MruItemKind.Directory:
                    mruItem.DirectoryState = FileSystemItemState.ExistsButIsHidden;
                    break;
            }
        }

        protected override bool DoCanExecute()
        {
            var mruItem = GetSelectedMruItem();
            if (mruItem == null)
            {
                return false;
            }

            // Hidden or missing items fail this test, which blocks hiding an item a second time.
            bool isItemAvailable = (mruItem.Kind == MruItemKind.Directory && mruItem.DirectoryState == FileSystemItemState.Exists)
                                   || (mruItem.Kind == MruItemKind.File && mruItem.FileState == FileSystemItemState.Exists);

            if (!isItemAvailable)
            {
                return false;
            }

            return CanMarkerFileBeAccessed(mruItem);
        }

        [DebuggerStepThrough]
        private bool CanMarkerFileBeAccessed(MruItemViewModel mruItem)
        {
            string markerFilePath = MarkerFileHelper.GetHideInListMarkerFilePath(mruItem.FullItemPath, mruItem.Kind);
            var canBeAccessed = false;
            try
            {
                // The dictionary serves only as a set of paths. Once a probe has thrown for a
                // path, later CanExecute queries skip the file system and return false.
                if (_markerFilesThatCouldNotBeAccessed.ContainsKey(markerFilePath))
                {
                    return false;
                }

                var markerFileInfo = new FileInfo(markerFilePath);
                // True when no marker exists yet, so one can be created, or when an existing
                // marker is not read-only.
                canBeAccessed = !markerFileInfo.Exists || markerFileInfo.Exists && !markerFileInfo.IsReadOnly;
            }
            catch (Exception)
            {
                _markerFilesThatCouldNotBeAccessed[markerFilePath] = false; // just make it a known item - no matter the value
            }

            return canBeAccessed;
        }
    }
}
