/*
 * Holds the display name of an application that is unavailable, raising a change notification
 * through the base SetValue when the name is replaced.
 */
namespace Cyteno.Emaroo.ViewModels
{
    public class UnavailableApplicationPlaceholderViewModel : ViewModel
    {
        public UnavailableApplicationPlaceholderViewModel(string displayName)
        {
            DisplayName = displayName;
        }

        public string DisplayName
        {
            get { return _displayName; }
            set { SetValue(ref _displayName, value); }
        }

        private string _displayName;
    }
}
