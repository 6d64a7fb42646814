namespace Cyteno.Emaroo.MruProviders.Adobe
{
	/// <summary>
	/// Base of the Photoshop providers, one per release and bitness.
	/// </summary>
	public class PhotoshopMruProvider : AdobeMruProvider
	{
		protected PhotoshopMruProvider(string id)
			: base(id)
		{
		}
	}
}
