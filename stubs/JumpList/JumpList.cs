// Stand-in for the JumpList library, which no package registry serves: only the members this program calls.

using JumpList.Automatic;
using JumpList.Custom;

namespace JumpList
{
	/// <summary>
	/// Loads the jump list files Windows keeps per application id.
	/// </summary>
	public static class JumpList
	{
		/// <summary>Reads an .automaticDestinations-ms file.</summary>
		/// <param name="codepage">Code page of non-Unicode strings in its shell links.</param>
		public static AutomaticDestination LoadAutoJumplist(string file, int codepage)
			=> new AutomaticDestination(file, codepage);

		/// <summary>Reads a .customDestinations-ms file.</summary>
		/// <param name="codepage">Code page of non-Unicode strings in its shell links.</param>
		public static CustomDestination LoadCustomJumplist(string file, int codepage)
			=> new CustomDestination(file, codepage);
	}
}
