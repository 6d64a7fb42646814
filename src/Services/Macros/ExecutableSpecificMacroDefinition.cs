using Cyteno.Emaroo.ViewModels;

using System;
using System.Collections.Generic;

namespace Cyteno.Emaroo.Services.Macros
{
	/// <summary>
	/// Without parameters, the value is computed once per executable path and cached for the
	/// lifetime of the definition. With parameters, it behaves like its base class.
	/// </summary>
	public class ExecutableSpecificMacroDefinition : ParameterizedMacroDefinition
	{
		#region Construction

		public ExecutableSpecificMacroDefinition(MacroKind macroKind, 
				Func<string, string> getExecutableSpecificValue)
			: base(macroKind.ToString())
			=> this._getExecutableSpecificValue = getExecutableSpecificValue;

		#endregion

		#region Fields

		private readonly Dictionary<string, string> _executableSpecificValue = 
				new Dictionary<string, string>();

		private readonly Func<string, string> _getExecutableSpecificValue;
		#endregion

		#region Overrides

		public override string GetValue(string executableFullPath, 
				string itemFullPath, params string[] parameters)
		{
			if (parameters != null && parameters.Length > 0)
			{
				// This is a grouped macro.
				return base.GetValue(executableFullPath, itemFullPath, parameters);
			}
			// The lock keeps the check, the computation and the store together, so concurrent
			// expansions never compute the same path twice.
			lock (this._executableSpecificValue)
			{ 
				// The value depends on the given executable path; a missing path is kept under the
				// empty key.
				if (!this._executableSpecificValue.TryGetValue(executableFullPath ?? string.Empty, out var replacementText))
				{
					// We need to compute the value for this executable path.
					replacementText =
							this._getExecutableSpecificValue.Invoke(executableFullPath);

					// Store the value for the executable path so that we do not have to
					//			re-compute the value.
					this._executableSpecificValue[executableFullPath ?? string.Empty] = replacementText;
				}
				return replacementText;
			}
		}

		#endregion
	}
}
