using System.Collections.Generic;
using System.IO;

namespace Cyteno.Emaroo.MruProviders.Adobe
{
	/// <summary>
	/// Photoshop, Illustrator and InDesign leave their recent documents in the jump lists Windows
	/// keeps for them. Those files are named by an application id that depends on the
	/// installation, so a provider starts with setup incomplete until an id is assigned (from the
	/// saved settings or by completing the setup).
	/// </summary>
	public abstract class AdobeMruProvider : JumpListBasedMruFileProvider
	{
		#region Construction

		protected AdobeMruProvider(string id)
			: base(id, new UnknownApplicationIdProvider())
		{
			// Does nothing else.
		}

		#endregion

		#region Auxiliary Members

		/// <summary>
		/// Links whose name is an existing file are documents; tasks and anything else are left out.
		/// </summary>
		protected override IEnumerable<JumpListEntry> DoProcessCustomJumpList(List<JumpList.Custom.Entry> jumpListEntries)
		{
			foreach (var entry in jumpListEntries)
			{
				foreach (var lnkFile in entry.LnkFiles)
				{
					if (!File.Exists(lnkFile.Name))
					{
						continue;
					}
					yield return new JumpListEntry()
					{
						IsPinned = false,
						Lnk = null,
						Path = lnkFile.Name,
						Kind = MruItemKind.File
					};
				}
			}
		}

		#endregion
	}
}
