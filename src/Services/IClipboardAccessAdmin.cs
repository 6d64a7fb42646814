namespace Cyteno.Emaroo.Services
{
	/// <summary>
	/// Lets the window tell the clipboard access that the clipboard changed outside the program.
	/// </summary>
	public interface IClipboardAccessAdmin
	{
		void RaiseClipboardChangedExternally();
	}
}
