/*
 * Compresses and decompresses byte arrays with LZMA into a self-describing layout: the encoder's
 * 5-byte property header, then the uncompressed length as 8 little-endian bytes, then the
 * compressed stream. Decompress reads those same 13 header bytes back to configure the decoder and
 * to know how many bytes to produce.
 */
namespace Cyteno.Emaroo.SevenZip
{
    using System.IO;
    using global::SevenZip;

    public static class SevenZipHelper
    {
        /// <summary>
        /// Parallel to s_coderProperties: each ID is paired with the value at the same position, so
        /// both arrays must keep the same order and length.
        /// </summary>
        static readonly CoderPropID[] s_propIDs =
        {
            CoderPropID.DictionarySize,
            CoderPropID.PosStateBits,
            CoderPropID.LitContextBits,
            CoderPropID.LitPosBits,
            CoderPropID.Algorithm,
            CoderPropID.NumFastBytes,
            CoderPropID.MatchFinder,
            CoderPropID.EndMarker
        };

        /// <summary>
        /// 1 &lt;&lt; 23 gives an 8 MiB dictionary.
        /// </summary>
        private const int _DictionarySize = 1 << 23;
        private const int _PosStateBits = 2;
        private const int _LitContextBits = 3; // for normal files
        private const int _LitPosBits = 0;
        private const int _Algorithm = 2;
        private const int _NumFastBytes = 128;

        /// <summary>
        /// No end marker is written, so the decoder depends on the stored length to know where the
        /// data ends.
        /// </summary>
        private const bool _EndMarker = false;

        static readonly object[] s_coderProperties =
        {
            _DictionarySize,
            _PosStateBits,
            _LitContextBits,
            _LitPosBits,
            _Algorithm,
            _NumFastBytes,
            "bt4",
            _EndMarker
        };

        public static byte[] Compress(byte[] inputBytes)
        {
            using (var buffer = new MemoryStream(inputBytes))
            using (var output = new MemoryStream())
            {
                var encoder = new global::SevenZip.Compression.LZMA.Encoder();

                encoder.SetCoderProperties(s_propIDs, s_coderProperties);
                encoder.WriteCoderProperties(output);

                long fileSize = buffer.Length;

                // Writes the length least significant byte first; 300 bytes (0x12C) becomes 2C 01
                // 00 00 00 00 00 00.
                for (int i = 0; i < 8; i++)
                {
                    output.WriteByte((byte)(fileSize >> (8 * i)));
                }

                // Passing -1 for both sizes makes the encoder read the input to its end.
                encoder.Code(buffer, output, -1, -1, null);
                return output.ToArray();
            }
        }

        public static byte[] Decompress(byte[] inputBytes)
        {
            using (var newInStream = new MemoryStream(inputBytes))
            {
                newInStream.Seek(0, SeekOrigin.Begin);
                using (var newOutStream = new MemoryStream())
                {
                    byte[] properties = new byte[5];

                    // Fewer than 5 bytes means the property header is truncated.
                    if (newInStream.Read(properties, 0, 5) != 5)
                    {
                        throw (new System.Exception("Invalid input data"));
                    }

                    long outSize = 0;

                    for (int i = 0; i < 8; i++)
                    {
                        int sizeByte = newInStream.ReadByte();

                        if (sizeByte < 0)
                        {
                            throw (new System.Exception("Invalid input data"));
                        }

                        // The byte cast keeps each value in 0..255 before it is shifted into
                        // place, rebuilding the length in the same order Compress wrote it.
                        outSize |= ((long)(byte)sizeByte) << (8 * i);
                    }

                    var decoder = new global::SevenZip.Compression.LZMA.Decoder();
                    decoder.SetDecoderProperties(properties);

                    // Everything after the 13 header bytes is compressed payload.
                    long compressedSize = newInStream.Length - newInStream.Position;
                    decoder.Code(newInStream, newOutStream, compressedSize, outSize, null);
                    return newOutStream.ToArray();
                }
            }
        }
    }
}
