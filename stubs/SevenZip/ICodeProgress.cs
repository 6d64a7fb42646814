// Stand-in for the LZMA SDK (SevenZip namespaces), which no package registry serves: only the members this program calls.

namespace SevenZip
{
	/// <summary>
	/// Receives progress reports from a coder.
	/// </summary>
	public interface ICodeProgress
	{
		void SetProgress(long inSize, long outSize);
	}
}
