/*
 * A macro whose value is the fixed text given at construction, ignoring the executable path, item
 * path and parameters.
 */
namespace Cyteno.Emaroo.Services.Macros
{
	public class ConstantMacroDefinition : MacroDefinition
	{
		#region Construction

		public ConstantMacroDefinition(string name, string value)
			: base(name)
			=> _value = value;

		#endregion

		#region Overrides

		public override string GetValue(string executableFullPath, string itemFullPath, params string[] parameters) 
			=> _value;

		#endregion

		#region Fields

		private readonly string _value;

		#endregion
	}
}
