namespace Cyteno.Emaroo.Json
{
	/// <summary>
	/// Whether JSON is written indented for reading or as compact as possible.
	/// </summary>
	public enum JsonFormatting
	{
		Compact,
		Readable
	}
}
