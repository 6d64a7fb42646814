using Cyteno.Emaroo.Helpers;

using Lnk;

using JumpList;
using JumpList.Automatic;
using JumpList.Custom;

using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;

namespace Cyteno.Emaroo.MruProviders
{
	/// <summary>
	/// Reads a program's automatic and custom jump lists, named after its application id, and turns
	/// their entries into MRU items. Subclasses decide how custom entries and LNK arguments map to
	/// paths.
	/// </summary>
	public abstract class JumpListBasedMruProvider : MruProvider
	{
		#region Class Fields

		private static readonly DestListEntryComparer ListEntryComparer = new DestListEntryComparer();

		private static readonly MruItemViewModel[] s_empty = Array.Empty<MruItemViewModel>();
		#endregion

		#region Construction

		/// <summary>
		/// Setup counts as complete from the start only when the provider has a non-empty
		/// application id.
		/// </summary>
		protected JumpListBasedMruProvider(string providerId, IApplicationIdProvider applicationIdProvider,
				MruItemKind itemKind )
			: base(providerId, !string.IsNullOrEmpty(applicationIdProvider?.ApplicationId))
		{
			this.ApplicationIdProvider = applicationIdProvider;
			this.ItemKind = itemKind;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Resetting setup drops the provider, so DoCollectMruItems returns nothing until a new one
		/// is assigned.
		/// </summary>
		protected override void OnIsSetupCompleteChanged(EventArgs args)
		{
			if (!this.IsSetupComplete)
			{
				// Allow the setup again by eliminating any specific settings made
				this.ApplicationIdProvider = null;
			}
			base.OnIsSetupCompleteChanged(args);
		}

		/// <summary>
		/// Retrieves all MRU items of this kind found via the jump lists of the application
		///	with the application id given by the <see cref="ApplicationIdProvider"/>.
		/// </summary>
		/// <returns>An array of all the MRU items.</returns>
		protected override MruItemViewModel[] DoCollectMruItems()
		{
			// Without an id there is no jump list file name to build, so nothing is read and the
			// shared empty array is returned.
			if (string.IsNullOrEmpty(this._applicationIdProvider?.ApplicationId))
			{
				return s_empty;
			}
			string applicationId = _applicationIdProvider.ApplicationId;
			// Both files use the application id as their base name, each in its own destinations
			// folder.
			var automaticJumpListPath = Path.Combine(JumpListFileHelper.AutomaticDestinationsDirectoryPath,
				$"{applicationId}.automaticDestinations-ms");
			var customJumpListPath = Path.Combine(JumpListFileHelper.CustomDestinationsDirectoryPath,
				$"{applicationId}.customDestinations-ms");
			var mruItems = new List<MruItemViewModel>();
			try
			{
				// NOTE: We need to treat two kinds of jump lists here, even though the
				//			handling later on will be the same: We normally have 
				//		both an .automaticDestinations-ms jump list and a
				//		.customDestinations-ms jump list have the same base name. Normally,
				//		the automatic jump list will include both normal MRU entries as
				//		well as pinned opened in an application, while the custom jump list
				//		will only include the pinned ones. However, some applications such as Notepad++ only
				//		provide a custom jump list file that includes the unpinned, 
				//		but recently opened entries as well as the pinned ones. Therefore,
				//		we read both the automatic (if present) and the custom (if present)
				//		jump list files.
				var jumpListEntries = new List<JumpListEntry>();
				// Custom entries are added before automatic ones, so Distinct keeps the custom
				// version of a path that appears in both lists.
				if (File.Exists(customJumpListPath))
				{
					var customJumpList = JumpList.JumpList.LoadCustomJumplist(customJumpListPath, 1252);
					jumpListEntries.AddRange(this.DoProcessCustomJumpList(customJumpList.Entries));
				}
				if (File.Exists(automaticJumpListPath))
                {
					var automaticJumpList = JumpList.JumpList.LoadAutoJumplist(automaticJumpListPath, 1252);
					jumpListEntries.AddRange(automaticJumpList.DestListEntries.Select(entry =>
						new JumpListEntry()
						{
							IsPinned = entry.Pinned,
							Path = entry.Path,
							Lnk = entry.Lnk,
							Kind = MruItemKind.Unknown
						}
					));
				}
				// Distinct keeps the first entry per path, ignoring case. OrderBy is stable, so
				// pinned entries move to the front while each group keeps its read order.
				var entries = jumpListEntries
					.Distinct(ListEntryComparer)
					.OrderBy(entry => !entry.IsPinned)
					.ToArray();
				foreach (var entry in entries)
				{
					// What kind of MRU item are we dealing with? By default a file,
					//			unless the entry tells otherwise.
					var kind = MruItemKind.File;
					// kind starts as File; the LNK arguments or the entry's own kind may change
					// it.
					string filePath = this.GetMruItemPath(entry, out bool isUri, ref kind);
					if (filePath == null)
					{
						// In this case we are not interested in this MRU item.
						continue;
					}
					string fileName;
					string directoryPath;
					if (!isUri)
					{
						fileName = Path.GetFileName(filePath);
						directoryPath = FileHelper.GetDirectoryPath(filePath);
						// A root path such as "C:\" equals its own root. It is shown as file name
						// "\" in directory "C:", taken from its first two characters.
						if (kind == MruItemKind.Directory &&
							string.Compare(filePath, Path.GetPathRoot(filePath), StringComparison.OrdinalIgnoreCase) == 0)
						{
							// For a drive we need special treatment: We would like to
							//		display it as "\" for its file name part, and
							//		the drive letter with the backslash removed as directory.
							fileName = @"\";
							directoryPath = filePath.Substring(0, 2);
						}
					}
					else
					{
						// The URI case is a little strange: .NET is unwilling to retrieve
						//		possible non-existing paths. So we have to apply some
						//		vulgar assumptions:
						//
						// (a) The path encodes a file, if it has a file name with any
						//		valid file extension.
						// (b) The path encodes a directory, if its path has
						//		no valid file extension.
						// A malformed URI drops only its own entry.
						if (!Uri.TryCreate(filePath, UriKind.Absolute, out var uri))
						{
							continue;
						}
						fileName = UriHelper.GetFileNameFromUri(uri);
						// Only URI names with an extension are kept; a URI without one is dropped.
						if (!Path.HasExtension (fileName))
						{
							// This is not a file, presumably a directory, which we
							//		discard for URIs.
							continue;
						}
						
						// fileName has an extension here and so is non-empty, which means true is
						// always passed.
						directoryPath = UriHelper.GetDirectoryNameFromUri(uri, !string.IsNullOrEmpty(fileName));
					}
					// Items under the application data directory are never listed; the prefix
					// match ignores case.
					if (!string.IsNullOrEmpty(directoryPath) &&
							directoryPath.StartsWith(FileHelper.VersionIndependentApplicationDataDirectoryPath,
								StringComparison.InvariantCultureIgnoreCase)
					)
					{
						// That path is something we should not be handing out to the user.
						continue;
					}
					// RawValue and FullItemPath both keep the unmodified path, even for drive
					// roots whose display parts were rewritten.
					var mruItem = new MruItemViewModel(isUri)
					{
						Kind = kind,
						RawValue = filePath,
						LocalName = fileName, 
						ParentPath = directoryPath,
						FullItemPath = filePath
					};
					mruItems.Add(mruItem);
				}
			}
			catch (Exception)
			{
				// Whatever happens here, we return the items collected so far.
			}
			// Any exception while reading or parsing ends the scan, but the items already built
			// are still returned.
			return mruItems.ToArray();
		}

		/// <summary>Retrieves the full path of an MRU item including the kind of the MRU item. This kind
		///	usually is <see cref="MruItemKind.File"/> or
		///	<see cref="MruItemKind.Directory"/>.
		///	</summary>
		/// <param name="listEntry">The jump list entry to retrieve the
		///			MRU item and its kind from.</param>
		/// <param name="isUri">Set to <c>true</c> if the path is a URI, otherwise <c>false</c>.</param>
		/// <param name="itemKind">The kind of the item returned.</param>
		/// <returns>Returns a string encoding the full path of the MRU item. The kind of the item is
		///	returned by the <paramref name="itemKind"/> parameter.
		///	</returns>
		private string GetMruItemPath(JumpListEntry listEntry, out bool isUri, ref MruItemKind itemKind)
		{
			// (1)	If present, the arguments of the LNK file provide the path of the item.
			// (2)	Otherwise, the path of the jump list entry is used.
			//		This is usually the case for pinned MRU items.
			// (3)	A kind given by the jump list entry overrides the item kind.
			isUri = false;
			string filePath = null;
			LnkFile lnkFile = listEntry.Lnk;
			if (lnkFile?.Arguments != null)
			{
				filePath = this.GetMruItemPathFromLnkFileArguments(lnkFile, out isUri, ref itemKind);
			}
			// When the LNK arguments map to null, the entry's path and its IsUri flag are used
			// instead.
			if (filePath == null)
			{
				// Fall back on the destination list's item path.
				filePath = listEntry.Path;
				isUri = listEntry.IsUri;
			}
			// Any entry kind other than Unknown overrides what the LNK arguments set. Automatic
			// entries are always Unknown, so only custom entries override.
			if (listEntry.Kind != MruItemKind.Unknown)
			{
				// This is something more detailed as the LNK file may tell
				itemKind = listEntry.Kind;
			}
			return filePath;
		}

		/// <summary>
		/// Converts custom jump list entries. A returned entry whose Kind is not Unknown fixes that
		/// item's kind.
		/// </summary>
		protected abstract IEnumerable<JumpListEntry> DoProcessCustomJumpList(List<JumpList.Custom.Entry> jumpListEntries);

		/// <summary>
		/// Retrieves the path of the item referred to by the LNK file's arguments. 
		/// </summary>
		/// <param name="lnkFile">The LNK file to get the path and the kind of the
		///			item from.</param>
		/// <param name="isUri">Set to <c>true</c> if the path is a URI, otherwise <c>false</c>.</param>
		/// <param name="itemKind">The item kind of items retrieved with this method.
		///		By default, this is <see cref="MruItemKind.File"/>.</param>
		/// <returns>Returns the path of the item retrieved. The kind of the item is returned in the <paramref name="itemKind"/>
		///		parameter.
		///</returns>
		protected virtual string OnGetMruItemPathFromLnkFileArguments(LnkFile lnkFile, out bool isUri,
				ref MruItemKind itemKind)
		{
			// Called only when Arguments is non-null. By default the arguments are treated as a
			// URI; subclasses override this for local paths.
			isUri = true;
			return lnkFile.Arguments;
		}

		private string GetMruItemPathFromLnkFileArguments(LnkFile lnkFile, out bool isUri,
				ref MruItemKind itemKind)
			=> this.OnGetMruItemPathFromLnkFileArguments(lnkFile, out isUri, ref itemKind);
		#endregion

		#region Properties

		public override MruItemKind ItemKind { get; }

		/// <summary>
		/// Assigning a provider with a non-null id marks setup complete. Assigning null or a
		/// provider without an id never resets it.
		/// </summary>
		public IApplicationIdProvider ApplicationIdProvider
		{
			get => this._applicationIdProvider;
			set
			{
				this._applicationIdProvider = value;
				// An empty id passes this check and completes setup, yet DoCollectMruItems returns
				// no items for it.
				if (this._applicationIdProvider != null && this._applicationIdProvider.ApplicationId != null)
				{
					// OK, the setup is complete.
					IsSetupComplete = true;
				}
			}
		}

		private IApplicationIdProvider _applicationIdProvider;

		#endregion
	}
}
