namespace Cyteno.Emaroo.MruProviders.Adobe
{
	/// <summary>
	/// Base of the Illustrator providers, one per release and bitness.
	/// </summary>
	public class IllustratorMruProvider : AdobeMruProvider
	{
		protected IllustratorMruProvider(string id)
			: base(id)
		{
		}
	}
}
