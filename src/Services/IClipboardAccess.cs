using System;
using Cyteno.Emaroo.Configuration;

namespace Cyteno.Emaroo.Services
{
	/// <summary>
	/// Copies custom actions to and from the clipboard.
	/// </summary>
	public interface IClipboardAccess
	{
		void CopyToClipboard(CustomActionConfiguration customAction);

		bool IsDataOnClipboard();

		CustomActionConfiguration GetFromClipboard();

		event EventHandler<EventArgs> ClipboardChangedExternally;
	}
}
