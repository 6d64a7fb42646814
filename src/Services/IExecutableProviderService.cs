using Cyteno.Emaroo.ExecutableProviders;

namespace Cyteno.Emaroo.Services
{
	public interface IExecutableProviderService
	{
		/// <summary>
		/// Throws for an id that no provider has.
		/// </summary>
		IExecutableProvider GetProvider(string id);
	}
}
