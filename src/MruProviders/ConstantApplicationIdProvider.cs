/*
 * Supplies a fixed application id, set once at construction, through the IApplicationIdProvider
 * interface.
 */
namespace Cyteno.Emaroo.MruProviders
{
	public class ConstantApplicationIdProvider : IApplicationIdProvider
	{
		#region Construction

		public ConstantApplicationIdProvider(string applicationId)
			=> this.ApplicationId = applicationId;

		#endregion

		#region Properties

		public string ApplicationId { get; }

		#endregion
	}

}
