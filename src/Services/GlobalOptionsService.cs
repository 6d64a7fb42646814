/*
 * Holds the show-hidden and show-missing item options in memory, with no persistence of its own.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.Services
{
	[Export(typeof(IGlobalOptionsService))]
	public class GlobalOptionsService : IGlobalOptionsService
	{
		public bool ShowHiddenItems { get; set; }

		public bool ShowMissingItems { get; set; }
	}
}
