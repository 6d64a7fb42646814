/*
 * A macro named after its MacroKind whose value a delegate computes from the item path alone. The
 * executable path and parameters are ignored, and the value is recomputed on every call.
 */
using Cyteno.Emaroo.ViewModels;

using System;

namespace Cyteno.Emaroo.Services.Macros
{
	public class ItemSpecificMacroDefinition : MacroDefinition
	{
		#region Construction

		public ItemSpecificMacroDefinition(MacroKind macroKind, Func<string, string> getItemSpecificValue)
			: base(macroKind.ToString())
			=> this._getItemSpecificValue = getItemSpecificValue;

		#endregion

		#region Fields
		private readonly Func<string, string> _getItemSpecificValue;
		#endregion

		#region Overrides
		public override string GetValue(string executableFullPath, string itemFullPath, params string[] parameters) 
			=> this._getItemSpecificValue.Invoke(itemFullPath);

		#endregion
	}
}
