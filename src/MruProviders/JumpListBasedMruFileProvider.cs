/*
 * Base for jump-list providers that fixes the item kind to File and forwards the id arguments
 * unchanged.
 */
namespace Cyteno.Emaroo.MruProviders
{
	public abstract class JumpListBasedMruFileProvider : JumpListBasedMruProvider
	{
		#region Construction

		protected JumpListBasedMruFileProvider(string providerId, 
				IApplicationIdProvider applicationIdProvider)
			: base(providerId, applicationIdProvider, MruItemKind.File)
		{
			// Does nothing else.
		}

		#endregion
	}
}
