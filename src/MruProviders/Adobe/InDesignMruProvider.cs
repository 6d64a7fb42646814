namespace Cyteno.Emaroo.MruProviders.Adobe
{
	/// <summary>
	/// Base of the InDesign providers, one per release and bitness.
	/// </summary>
	public class InDesignMruProvider : AdobeMruProvider
	{
		protected InDesignMruProvider(string id)
			: base(id)
		{
		}
	}
}
