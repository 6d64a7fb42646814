/*
 * Keeps, for each parameter string, a replacement value plus its group and batch, in three
 * dictionaries keyed by that parameter. AddReplacement fills all three together, HasReplacement
 * checks a parameter's group and batch, and GetValue looks up the value by a macro usage's first
 * parameter.
 */
using System.Collections.Generic;
using System.Linq;

namespace Cyteno.Emaroo.Services.Macros
{
	public class ParameterizedMacroDefinition : MacroDefinition
	{
		#region Construction

		/// <summary>
		/// Lets subclasses start with no replacements.
		/// </summary>
		protected ParameterizedMacroDefinition(string name)
			: base(name)
		{
			// Does nothing else
		}


		public ParameterizedMacroDefinition(string name, string groupName, 
				int batch, string parameter, string value)
			: base(name)
		{
			this.AddReplacement(groupName, batch, parameter, value);
		}

		#endregion

		#region Adding And Querying Replacements

		public void AddReplacement(string groupName, int batch, string parameter, string value)
		{
			// Re-adding a parameter overwrites its group, batch and value, so each parameter keeps
			// a single entry.
			this._groupByParameter[parameter] = groupName;
			this._batchByParameter[parameter] = batch;
			this._valueByParameter[parameter] = value;
		}

		public bool HasReplacement(string groupName, int batch, string parameter) 
			=> this._groupByParameter.TryGetValue(parameter, out var currentGroupName) && this._batchByParameter.TryGetValue(parameter, out var currentBatch)
				&& string.Equals(groupName, currentGroupName, System.StringComparison.Ordinal)
				&& batch == currentBatch;

		public IEnumerable<ParameterInfo> GetAllParameterInfos()
			=> this._groupByParameter.Keys.OrderBy(parameter => this._batchByParameter[parameter]).ThenBy(parameter => parameter)
				.Select(parameter =>
					new ParameterInfo(parameter, this._groupByParameter[parameter], this._batchByParameter[parameter])
				);

		#endregion

		#region Fields

		private readonly Dictionary<string, string> _groupByParameter =
				new Dictionary<string, string>();

		private readonly Dictionary<string, int> _batchByParameter =
				new Dictionary<string, int>();

		private readonly Dictionary<string, string> _valueByParameter =
				new Dictionary<string, string>();

		#endregion

		#region Overrides

		public override string GetValue(string executableFullPath, 
				string itemFullPath, params string[] parameters)
			=> parameters.Length > 0 && this._valueByParameter.TryGetValue (parameters[0], out var value) 
				? value : string.Empty;

		#endregion
	}

}
