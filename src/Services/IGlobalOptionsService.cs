/*
 * Two global switches: whether hidden items and missing items are shown.
 */
namespace Cyteno.Emaroo.Services
{
	public interface IGlobalOptionsService
	{
		bool ShowHiddenItems { get; set; }

		bool ShowMissingItems { get; set; }
	}
}
