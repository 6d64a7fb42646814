/*
 * An immutable record of one parameter of a parameterized macro, together with the group and batch
 * it was registered under.
 */
namespace Cyteno.Emaroo.Services.Macros
{
	public struct ParameterInfo
	{
		#region Construction

		public ParameterInfo(string parameter, string groupName, int batch)
		{
			this.Parameter = parameter;
			this.GroupName = groupName;
			this.Batch = batch;
		}

		#endregion

		#region Properties

		public string Parameter { get; }

		public string GroupName { get; }

		public int Batch { get; }

		#endregion
	}
}
