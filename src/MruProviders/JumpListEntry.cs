/*
 * Holds one jump list entry's path, pin state, link file, kind and URI flag.
 */
using Lnk;

namespace Cyteno.Emaroo.MruProviders
{
	public class JumpListEntry
	{
		public bool IsPinned { get; set; }

		public string Path { get; set; }

		public LnkFile Lnk { get; set; }

		public MruItemKind Kind { get; set; }

		public bool IsUri { get; set; }
	}

}
