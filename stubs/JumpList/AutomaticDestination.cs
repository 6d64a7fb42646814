// Stand-in for the JumpList library, which no package registry serves: only the members this program calls.

using System.Collections.Generic;
using System.IO;
using System.Text;

using Lnk;

using OpenMcdf;

namespace JumpList.Automatic
{
	/// <summary>
	/// An .automaticDestinations-ms file: a compound file whose "DestList" stream lists the
	/// entries, each entry's shell link being the stream named by its entry number in lower-case hex.
	/// </summary>
	public class AutomaticDestination
	{
		internal AutomaticDestination(string file, int codePage)
		{
			using (RootStorage root = RootStorage.OpenRead(file, StorageModeFlags.None))
			using (var reader = new BinaryReader(root.OpenStream("DestList")))
			{
				// DestList header (32 bytes): format version (4; 1 for Windows 7, 3 and later from
				// Windows 10), entry count (4), pinned entry count (4), then counters of no use here.
				int version = reader.ReadInt32();
				int count = reader.ReadInt32();
				reader.ReadBytes(24);
				for (int i = 0; i < count; i++)
				{
					// Entry: checksum (8), new volume/object and birth volume/object droids (4 x 16),
					// NetBIOS name (16), entry number (4, read as the low half of 8 before version 3).
					reader.ReadBytes(8 + 64 + 16);
					int entryNumber = reader.ReadInt32();
					// Rest of the entry number or unknown (4), last access FILETIME (8), pin status
					// (4; -1 = not pinned, otherwise the pin position).
					reader.ReadBytes(4 + 8);
					int pinStatus = reader.ReadInt32();
					// Before version 3: access count (float, 4). From version 3: unknown (4), access
					// count (4), unknown (8).
					reader.ReadBytes(version >= 3 ? 16 : 4);
					// Path length in characters (2), the UTF-16 path, and from version 3 four more bytes.
					string path = Encoding.Unicode.GetString(reader.ReadBytes(reader.ReadUInt16() * 2));
					if (version >= 3)
					{
						reader.ReadBytes(4);
					}
					LnkFile lnk;
					using (CfbStream lnkStream = root.OpenStream(entryNumber.ToString("x")))
					{
						lnk = LnkFile.Read(lnkStream, codePage);
					}
					DestListEntries.Add(new AutoDestList(pinStatus != -1, path, lnk));
				}
			}
		}

		/// <summary>The DestList entries in the order stored.</summary>
		public List<AutoDestList> DestListEntries { get; } = new List<AutoDestList>();
	}
}
