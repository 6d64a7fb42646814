/*
 * Declares one read-only string that an implementing item gives as its tooltip text.
 */
namespace Cyteno.Emaroo.ViewModels
{
    public interface IToolTipTextProvider
    {
        string ToolTipText { get; }
    }
}
