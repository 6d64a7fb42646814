// Stand-in for the JumpList library, which no package registry serves: only the members this program calls.

using System;
using System.Collections.Generic;
using System.IO;

using Lnk;

namespace JumpList.Custom
{
	/// <summary>
	/// A .customDestinations-ms file: a header, then categories of shell links. One
	/// <see cref="Entry"/> is kept per category.
	/// </summary>
	public class CustomDestination
	{
		private const uint Footer = 0xBABFFBAB;

		private static readonly Guid ShellLinkClsid = new Guid("00021401-0000-0000-C000-000000000046");

		internal CustomDestination(string file, int codePage)
		{
			using (var reader = new BinaryReader(new MemoryStream(File.ReadAllBytes(file))))
			{
				// Header: format version (4), category count (4), unknown (4).
				reader.ReadInt32();
				int categoryCount = reader.ReadInt32();
				reader.ReadInt32();
				for (int i = 0; i < categoryCount; i++)
				{
					// Category type (4): 0 = custom category, named by a length in characters (2)
					// and UTF-16 name, then a link count (4); 1 = known category, only its id (4) and
					// no links; 2 = tasks, a link count (4).
					int type = reader.ReadInt32();
					int linkCount = 0;
					if (type == 0)
					{
						reader.ReadBytes(reader.ReadUInt16() * 2);
						linkCount = reader.ReadInt32();
					}
					else if (type == 1)
					{
						reader.ReadInt32();
					}
					else if (type == 2)
					{
						linkCount = reader.ReadInt32();
					}
					else
					{
						throw new InvalidDataException($"Unknown jump list category type {type}.");
					}
					var entry = new Entry();
					for (int j = 0; j < linkCount; j++)
					{
						// Every link is led by the shell link CLSID and ends with its terminal block.
						if (new Guid(reader.ReadBytes(16)) != ShellLinkClsid)
						{
							throw new InvalidDataException("Shell link CLSID expected.");
						}
						entry.LnkFiles.Add(LnkFile.Read(reader.BaseStream, codePage));
					}
					Entries.Add(entry);
					// The footer 0xBABFFBAB closes a category; a following category type never equals it.
					if (reader.BaseStream.Position + 4 <= reader.BaseStream.Length && reader.ReadUInt32() != Footer)
					{
						reader.BaseStream.Position -= 4;
					}
				}
			}
		}

		/// <summary>One entry per category, in file order.</summary>
		public List<Entry> Entries { get; } = new List<Entry>();
	}
}
