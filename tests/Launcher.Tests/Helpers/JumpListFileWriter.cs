/*
 * Builds jump list files byte by byte in the layouts that AutomaticDestination, CustomDestination
 * and LnkFile parse, so tests can give them known paths, pin states, names and arguments.
 * WriteAutomatic stores each entry's link under its hex entry number and builds the DestList in
 * memory, writing it as the last stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using OpenMcdf;

namespace Cyteno.Emaroo.Tests.Helpers
{
	/// <summary>
	/// Writes real jump list files (DestList format version 4) and minimal Unicode shell links
	/// holding only a name and arguments.
	/// </summary>
	internal static class JumpListFileWriter
	{
		/// <summary>Writes an .automaticDestinations-ms file; entry i gets number i + 1.</summary>
		public static void WriteAutomatic(string file, IList<(string Path, bool Pinned, string Arguments)> entries)
		{
			using (RootStorage root = RootStorage.Create(file, OpenMcdf.Version.V3, StorageModeFlags.None))
			{
				var destList = new BinaryWriter(new MemoryStream());
				// Version 4 takes the reader's version 3 and later branches.
				destList.Write(4);
				destList.Write(entries.Count);
				destList.Write(entries.Count(e => e.Pinned));
				// Pads the header to its 32 bytes (4 + 4 + 4 + 20).
				destList.Write(new byte[20]);
				for (int i = 0; i < entries.Count; i++)
				{
					// Entry 15 gets number 16 and stream "10", the name the reader builds with
					// ToString("x").
					using (CfbStream stream = root.CreateStream((i + 1).ToString("x")))
					{
						byte[] link = ShellLink(null, entries[i].Arguments);
						stream.Write(link, 0, link.Length);
					}
					destList.Write(new byte[8 + 64 + 16]);
					destList.Write(i + 1);
					destList.Write(new byte[4]);
					destList.Write(DateTime.UtcNow.ToFileTimeUtc());
					// A pinned entry stores its index as its pin position; -1 reads back as not
					// pinned.
					destList.Write(entries[i].Pinned ? i : -1);
					// Fills the 16 bytes a version 3 or later entry has after the pin status.
					destList.Write(new byte[16]);
					destList.Write((ushort)entries[i].Path.Length);
					destList.Write(Encoding.Unicode.GetBytes(entries[i].Path));
					destList.Write(new byte[4]);
				}
				using (CfbStream stream = root.CreateStream("DestList"))
				{
					((MemoryStream)destList.BaseStream).WriteTo(stream);
				}
			}
		}

		/// <summary>Writes a .customDestinations-ms file with one custom category of links.</summary>
		public static void WriteCustom(string file, IList<(string Name, string Arguments)> links)
		{
			using (var writer = new BinaryWriter(File.Create(file)))
			{
				// Header: version, one category, then the unknown field.
				writer.Write(2);
				writer.Write(1);
				writer.Write(0);
				// Category type 0 is a custom category, named by a length in characters and the
				// UTF-16 name.
				writer.Write(0);
				writer.Write((ushort)6);
				writer.Write(Encoding.Unicode.GetBytes("Recent"));
				writer.Write(links.Count);
				foreach (var (name, arguments) in links)
				{
					writer.Write(new Guid("00021401-0000-0000-C000-000000000046").ToByteArray());
					writer.Write(ShellLink(name, arguments));
				}
				// The footer closes the category.
				writer.Write(0xBABFFBAB);
			}
		}

		/// <summary>A Unicode shell link with the given name and arguments (null leaves one out).</summary>
		public static byte[] ShellLink(string name, string arguments)
		{
			var writer = new BinaryWriter(new MemoryStream());
			writer.Write(0x4C);
			writer.Write(new Guid("00021401-0000-0000-C000-000000000046").ToByteArray());
			// Always flagged IsUnicode, with no ID list or link info, so the strings follow the
			// header directly.
			writer.Write(0x80 | (name != null ? 0x04 : 0) | (arguments != null ? 0x20 : 0));
			writer.Write(new byte[0x4C - 24]);
			foreach (string text in new[] { name, arguments }.Where(s => s != null))
			{
				writer.Write((ushort)text.Length);
				writer.Write(Encoding.Unicode.GetBytes(text));
			}
			// A block size of 0 is the terminal block that stops the reader's ExtraData loop.
			writer.Write(0);
			return ((MemoryStream)writer.BaseStream).ToArray();
		}
	}
}
