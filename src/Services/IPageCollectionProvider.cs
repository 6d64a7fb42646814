using System.Collections.ObjectModel;
using Cyteno.Emaroo.ViewModels;

namespace Cyteno.Emaroo.Services
{
    /// <summary>
    /// The pages of the main window. A page's Index is its position in Pages.
    /// </summary>
    public interface IPageCollectionProvider
    {
        ObservableCollection<PageViewModel> Pages { get; }

        /// <summary>
        /// Null when no page has the id.
        /// </summary>
        PageViewModel GetPage(string id);
    }
}
