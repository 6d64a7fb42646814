// Stand-in for the JumpList library, which no package registry serves: only the members this program calls.

using System.Collections.Generic;

using Lnk;

namespace JumpList.Custom
{
	/// <summary>
	/// One category of a custom jump list with its shell links.
	/// </summary>
	public class Entry
	{
		public List<LnkFile> LnkFiles { get; } = new List<LnkFile>();
	}
}
