using Cyteno.Emaroo.MruProviders;

namespace Cyteno.Emaroo.Services
{
	public interface IMruProviderService
	{
		/// <summary>
		/// Null for an id that no provider has.
		/// </summary>
		IMruProvider GetProvider(string id);
	}
}
