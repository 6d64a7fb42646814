// Stand-in for the JumpList library, which no package registry serves: only the members this program calls.

using Lnk;

namespace JumpList.Automatic
{
	/// <summary>
	/// One entry of an automatic jump list's DestList stream, with its shell link.
	/// </summary>
	public class AutoDestList
	{
		internal AutoDestList(bool pinned, string path, LnkFile lnk)
		{
			Pinned = pinned;
			Path = path;
			Lnk = lnk;
		}

		public bool Pinned { get; }

		public string Path { get; }

		public LnkFile Lnk { get; }
	}
}
