/*
 * A macro whose value comes from a delegate supplied at construction. GetValue passes the
 * executable path, item path and parameters to it unchanged and returns its result.
 */
using System;

namespace Cyteno.Emaroo.Services.Macros
{
	public class FunctionBasedMacroDefinition : MacroDefinition
	{
		#region Construction

		public FunctionBasedMacroDefinition(string name, 
				Func<string, string, string[], string> getValue)
			: base(name)
			=> this._getValue = getValue;

		#endregion

		#region Fields
		private readonly Func<string, string, string[], string> _getValue;

		#endregion

		#region Overrides

		public override string GetValue(string executableFullPath, 
				string itemFullPath, params string[] parameters)
			=> this._getValue.Invoke(executableFullPath, itemFullPath, parameters);

		#endregion
	}

}
