// Stand-in for the LZMA SDK (SevenZip namespaces), which no package registry serves: only the members this program calls.

namespace SevenZip
{
	/// <summary>
	/// Identifies a coder property passed to <see cref="Compression.LZMA.Encoder.SetCoderProperties"/>.
	/// </summary>
	public enum CoderPropID
	{
		DictionarySize,
		PosStateBits,
		LitContextBits,
		LitPosBits,
		Algorithm,
		NumFastBytes,
		MatchFinder,
		EndMarker
	}
}
