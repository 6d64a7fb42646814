// Stand-in for the LZMA SDK (SevenZip namespaces), which no package registry serves: only the members this program calls.

namespace SevenZip
{
	/// <summary>
	/// Receives progress reports from a coder; the program passes none.
	/// </summary>
	public interface ICodeProgress
	{
	}
}
