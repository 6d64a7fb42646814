/*
 * Base for named macros: the name is fixed at construction, and subclasses compute the value from
 * the executable path, item path and parameters.
 */
namespace Cyteno.Emaroo.Services.Macros
{
	public abstract class MacroDefinition
	{
		#region Construction

		protected MacroDefinition(string name)
			=> this.Name = name;

		#endregion

		#region Properties

		public string Name { get; }

		#endregion

		#region Overridables

		public abstract string GetValue(string executableFullPath, 
				string itemFullPath, params string[] parameters);

		#endregion

	}
}
