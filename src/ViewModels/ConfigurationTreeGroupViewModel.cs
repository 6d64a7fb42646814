/*
 * Holds a group's display name as a bindable property, set from the constructor and changeable
 * afterwards.
 */
namespace Cyteno.Emaroo.ViewModels
{
	public class ConfigurationTreeGroupViewModel : ViewModel
	{
		private string _name;

		public string Name
		{
			get { return _name; }
			set { this.SetValue(ref _name, value); }
		}
		
		public ConfigurationTreeGroupViewModel(string name)
		{
			Name = name;
		}
	}
}
