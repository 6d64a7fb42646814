// Stand-in for the LZMA SDK (SevenZip namespaces), which no package registry serves: only the members this program calls.

using System.IO;

using SharpCompress.Compressors.LZMA;

namespace SevenZip.Compression.LZMA
{
	/// <summary>
	/// LZMA encoder handing the work to SharpCompress's <see cref="LzmaStream"/>.
	/// </summary>
	public class Encoder
	{
		// SharpCompress's encoder always codes with these literal/position bits, which the program
		// also passes.
		private const int PosStateBits = 2;
		private const int LitContextBits = 3;
		private const int LitPosBits = 0;

		private int _dictionarySize = 1 << 22;
		private int _numFastBytes = 32;
		private bool _endMarker;

		/// <summary>
		/// Takes DictionarySize, NumFastBytes and EndMarker. Algorithm and MatchFinder only steer speed
		/// and are left to SharpCompress.
		/// </summary>
		public void SetCoderProperties(CoderPropID[] propIDs, object[] properties)
		{
			for (int i = 0; i < propIDs.Length; i++)
			{
				switch (propIDs[i])
				{
					case CoderPropID.DictionarySize:
						_dictionarySize = (int)properties[i];
						break;
					case CoderPropID.NumFastBytes:
						_numFastBytes = (int)properties[i];
						break;
					case CoderPropID.EndMarker:
						_endMarker = (bool)properties[i];
						break;
				}
			}
		}

		/// <summary>
		/// Writes the 5 LZMA property bytes: (pb * 5 + lp) * 9 + lc, then the dictionary size
		/// little-endian.
		/// </summary>
		public void WriteCoderProperties(Stream outStream)
		{
			outStream.WriteByte((PosStateBits * 5 + LitPosBits) * 9 + LitContextBits);
			for (int i = 0; i < 4; i++)
			{
				outStream.WriteByte((byte)(_dictionarySize >> (8 * i)));
			}
		}

		/// <summary>
		/// Compresses the rest of <paramref name="inStream"/> into <paramref name="outStream"/>
		/// (raw LZMA data, no property bytes). The sizes and progress are not used.
		/// </summary>
		public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
		{
			var properties = new LzmaEncoderProperties(_endMarker, _dictionarySize, _numFastBytes);
			using (var lzma = new LzmaStream(properties, false, outStream))
			{
				inStream.CopyTo(lzma);
			}
		}
	}
}
