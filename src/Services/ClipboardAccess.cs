/*
 * Moves custom action configurations between the application and the Windows clipboard, writing
 * each one both as plain text and under a private data format named after the configuration type.
 * IsDataOnClipboard and GetFromClipboard accept either form, so packaged text copied from
 * elsewhere is also recognised. The _settingClipboardInternally flag is set only while
 * SetClipboardContent runs, which lets RaiseClipboardChangedExternally skip notifications caused
 * by this class's own writes.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Windows;
using Cyteno.Emaroo.Configuration;
using Cyteno.Emaroo.Helpers;

namespace Cyteno.Emaroo.Services
{
	[Export(typeof(IClipboardAccess))]
	[Export(typeof(IClipboardAccessAdmin))]
	public class ClipboardAccess : IClipboardAccess, IClipboardAccessAdmin
	{
		readonly string _FormatName = typeof(CustomActionConfiguration).FullName;
		bool _settingClipboardInternally;
		/// <summary>
		/// Holds the last trimmed text that failed to unpack, so repeated polls of an unchanged
		/// clipboard skip parsing it again; it is cleared once valid text is found.
		/// </summary>
		string _mostRecentInvalidClipboardText;

		public void CopyToClipboard(CustomActionConfiguration customAction)
		{
			if (customAction == null)
				return;

			string packagedText = CustomActionConfigurationPackager.Package(customAction);
			SetClipboardContent(packagedText);
		}

		public bool IsDataOnClipboard()
		{
			if (Clipboard.ContainsData(_FormatName))
				return true;

			if (!Clipboard.ContainsText())
				return false;

			string text = null;

			try
			{
				text = Clipboard.GetText().Trim();
			}
			catch (Exception)
			{
				// Eat exceptions.
				return false;
			}

			// Don't bother checking the same text again.
			if (string.Equals(text, _mostRecentInvalidClipboardText, StringComparison.Ordinal))
				return false;

			if (!IsCustomAction(text))
			{
				_mostRecentInvalidClipboardText = text;
				return false;
			}

			// Valid text is written back with the private format added, so later checks succeed at
			// the first, cheaper test.
			SetClipboardContent(text);
			_mostRecentInvalidClipboardText = null;
			return true;
		}

		void SetClipboardContent(string text)
		{
			try
			{
				_settingClipboardInternally = true;
				var data = new DataObject();
				data.SetText(text);
				data.SetData(_FormatName, text);
				Clipboard.SetDataObject(data);
			}
			catch (Exception)
			{
				// Eat exceptions when copying text to the clipboard.
			}
			finally
			{
				_settingClipboardInternally = false;
			}
		}

		[DebuggerStepThrough]
		static bool IsCustomAction(string packagedText)
		{
			// IsPackage is the quick test; only text that passes it is fully unpacked, and any
			// exception while unpacking counts as not a custom action.
			if (!CustomActionConfigurationPackager.IsPackage(packagedText))
				return false;

			try
			{
				return CustomActionConfigurationPackager.Unpackage(packagedText) != null;
			}
			catch (Exception)
			{
			}

			return false;
		}

		public CustomActionConfiguration GetFromClipboard()
		{
			CustomActionConfiguration result = null;

			try
			{
				IDataObject data = Clipboard.GetDataObject();

				if (data != null)
				{
					if (data.GetDataPresent(_FormatName))
					{
						if (data.GetData(_FormatName) is string content)
						{
							result = CustomActionConfigurationPackager.Unpackage(content);
						}
					}
				}

				// Falls back to parsing the plain text when the private format is missing or did
				// not unpack to a configuration.
				if (result == null)
				{
					if (Clipboard.ContainsText())
					{
						// If the data in the clipboard is text, try to parse it for the correct format
						result = CustomActionConfigurationPackager.Unpackage(Clipboard.GetText().Trim());
					}
				}
			}
			catch (Exception)
			{
				// Eat the exception.
			}

			return result;
		}

		public event EventHandler<EventArgs> ClipboardChangedExternally;

		public void RaiseClipboardChangedExternally()
		{
			// Don't throw that event if it was set internally.
			if (_settingClipboardInternally)
				return;

			ClipboardChangedExternally?.Invoke(this, EventArgs.Empty);
		}
	}
}
