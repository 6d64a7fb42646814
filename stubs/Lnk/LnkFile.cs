// Stand-in for the Lnk library, which no package registry serves: only the members this program calls.

using System.IO;
using System.Text;

namespace Lnk
{
	/// <summary>
	/// A shell link (MS-SHLLINK) reduced to the strings the program reads.
	/// </summary>
	public class LnkFile
	{
		private const int HeaderSize = 0x4C;

		private const int HasLinkTargetIdList = 0x01;
		private const int HasLinkInfo = 0x02;
		private const int HasName = 0x04;
		private const int HasRelativePath = 0x08;
		private const int HasWorkingDir = 0x10;
		private const int HasArguments = 0x20;
		private const int HasIconLocation = 0x40;
		private const int IsUnicode = 0x80;

		private LnkFile()
		{
		}

		/// <summary>NAME_STRING of the StringData section, or null when absent.</summary>
		public string Name { get; private set; }

		/// <summary>COMMAND_LINE_ARGUMENTS of the StringData section, or null when absent.</summary>
		public string Arguments { get; private set; }

		/// <summary>
		/// Reads one shell link from the stream's current position and leaves the stream just after
		/// its terminal ExtraData block, so links stored back to back can be read in turn.
		/// </summary>
		/// <param name="codePage">Code page of the strings when the link is not flagged IsUnicode.</param>
		public static LnkFile Read(Stream stream, int codePage)
		{
			var reader = new BinaryReader(stream);
			// ShellLinkHeader: HeaderSize (4), LinkCLSID (16), LinkFlags (4), then attributes, times,
			// size, icon index, show command, hot key and reserved fields up to 0x4C bytes.
			if (reader.ReadInt32() != HeaderSize)
			{
				throw new InvalidDataException("Not a shell link: header size is not 0x4C.");
			}
			reader.ReadBytes(16);
			int flags = reader.ReadInt32();
			reader.ReadBytes(HeaderSize - 24);
			// LinkTargetIDList: IDListSize (2) counts the bytes after itself.
			if ((flags & HasLinkTargetIdList) != 0)
			{
				reader.ReadBytes(reader.ReadUInt16());
			}
			// LinkInfo: LinkInfoSize (4) counts the whole structure including itself.
			if ((flags & HasLinkInfo) != 0)
			{
				reader.ReadBytes(reader.ReadInt32() - 4);
			}
			// StringData: each present string is CountCharacters (2) and its characters, UTF-16 when
			// IsUnicode is set, otherwise single bytes in the given code page.
			Encoding encoding = (flags & IsUnicode) != 0 ? Encoding.Unicode : Encoding.GetEncoding(codePage);
			int charSize = (flags & IsUnicode) != 0 ? 2 : 1;
			string ReadString(int flag) => (flags & flag) == 0 ? null
				: encoding.GetString(reader.ReadBytes(reader.ReadUInt16() * charSize));
			var lnkFile = new LnkFile { Name = ReadString(HasName) };
			ReadString(HasRelativePath);
			ReadString(HasWorkingDir);
			lnkFile.Arguments = ReadString(HasArguments);
			ReadString(HasIconLocation);
			// ExtraData: blocks led by BlockSize (4, including itself) until a TerminalBlock whose
			// size is below 4.
			for (int blockSize = reader.ReadInt32(); blockSize >= 4; blockSize = reader.ReadInt32())
			{
				reader.ReadBytes(blockSize - 4);
			}
			return lnkFile;
		}
	}
}
