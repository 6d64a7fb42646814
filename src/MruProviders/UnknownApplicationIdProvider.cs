/*
 * An application id provider whose constant id is always null.
 */
namespace Cyteno.Emaroo.MruProviders
{
	public class UnknownApplicationIdProvider : ConstantApplicationIdProvider
	{
		public UnknownApplicationIdProvider()
			: base(null)
		{
		}
	}
}
