/*
 * Treats jump list entries as equal when their paths match ordinally, ignoring case.
 */
using System;
using System.Collections.Generic;

namespace Cyteno.Emaroo.MruProviders
{
	public class DestListEntryComparer : IEqualityComparer<JumpListEntry>
	{
		public bool Equals(JumpListEntry entryA, JumpListEntry entryB)
			=> string.Equals(entryA?.Path, entryB?.Path, StringComparison.OrdinalIgnoreCase);

		/// <summary>
		/// A null entry or null path hashes to 0, which agrees with Equals treating two null paths
		/// as equal.
		/// </summary>
		public int GetHashCode(JumpListEntry entry)
			=> entry?.Path == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(entry.Path);
	}
}
