// Stand-in for the LZMA SDK (SevenZip namespaces), which no package registry serves: only the members this program calls.

using System.IO;

using SharpCompress.Compressors.LZMA;

namespace SevenZip.Compression.LZMA
{
	/// <summary>
	/// LZMA decoder handing the work to SharpCompress's <see cref="LzmaStream"/>.
	/// </summary>
	public class Decoder
	{
		private byte[] _properties;

		/// <summary>Takes the 5 LZMA property bytes.</summary>
		public void SetDecoderProperties(byte[] properties)
		{
			_properties = properties;
		}

		/// <summary>
		/// Decompresses <paramref name="inSize"/> bytes of raw LZMA data into
		/// <paramref name="outSize"/> bytes. Progress is not reported.
		/// </summary>
		public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
		{
			// For an empty output SharpCompress never reads the range coder's 5 start bytes and then
			// reports them as unread data, so there is nothing to hand to it.
			if (outSize == 0)
			{
				return;
			}
			using (var lzma = new LzmaStream(_properties, inStream, inSize, outSize))
			{
				lzma.CopyTo(outStream);
			}
		}
	}
}
