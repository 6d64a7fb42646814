using JumpList.Custom;
using JumpList;

using System;
using System.IO;
using System.Collections.Generic;

namespace Cyteno.Emaroo.MruProviders
{
	/// <summary>
	/// Common base class to retrieve recently used files from office applications. 
	/// This is based on jump lists; entries of custom jump lists are accepted if they
	/// refer to an existing file or to an HTTP(S) URI.
	/// </summary>
	public abstract class JumpListBasedOfficeMruFileProvider : JumpListBasedMruProvider
	{
		#region Construction

		protected JumpListBasedOfficeMruFileProvider(string providerId, 
				IApplicationIdProvider applicationIdProvider)
			: base(providerId, applicationIdProvider, MruItemKind.File)
		{
			// Does nothing else.
		}

		#endregion

		#region Auxiliary Members

		/// <summary>
		/// Only existing local files and absolute http or https URIs are accepted, using each LNK
		/// file's Name. Entries are never pinned, and Lnk is null, so the path and IsUri are used
		/// directly.
		/// </summary>
		protected override IEnumerable<JumpListEntry> DoProcessCustomJumpList(List<JumpList.Custom.Entry> jumpListEntries)
		{
			foreach (var entry in jumpListEntries) 
			{
				foreach (var lnkFile in entry.LnkFiles)
				{
					string filePath = lnkFile.Name;
					bool isFilePath = File.Exists(filePath);
					bool isUri = Uri.TryCreate(filePath, UriKind.Absolute, out var result) &&
						(result.Scheme == Uri.UriSchemeHttp || result.Scheme == Uri.UriSchemeHttps);
					if (!isFilePath && !isUri)
					{
						continue;
					}
					yield return new JumpListEntry()
					{
						IsPinned = false,
						Lnk = null,
						Path = lnkFile.Name, 
						Kind = MruItemKind.File,
						IsUri = isUri
					};
				}
			}
		}

		#endregion
	}
}
