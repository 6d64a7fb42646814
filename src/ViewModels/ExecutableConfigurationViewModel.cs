/*
 * Holds one page's custom actions and display name, and builds an ExecutableConfiguration from
 * them, keeping only the actions a filter accepts.
 */
using System;
using System.Linq;
using Cyteno.Emaroo.Configuration;

namespace Cyteno.Emaroo.ViewModels
{
	public class ExecutableConfigurationViewModel : ViewModel
	{
		private Func<string> _delayedGetDisplayName;
		private string _displayName;

		public ExecutableConfigurationViewModel(string pageId, string displayName)
		{
			PageId = pageId;
			_displayName = displayName;
			CustomActions = new EnhancedObservableCollection<CustomActionViewModel>();
		}

		/// <summary>
		/// The name is left null here so the delegate is called on the first read of DisplayName.
		/// </summary>
		public ExecutableConfigurationViewModel(string pageId, Func<string> delayedGetDisplayName) : this(pageId, (string)null)
		{
			_delayedGetDisplayName = delayedGetDisplayName;
		}

		public string PageId { get; }

		public string DisplayName
		{
			get
			{
				// The delegate runs at most once because it is cleared right after the call, even
				// if it returns null.
				if (_displayName == null && _delayedGetDisplayName != null)
				{
					_displayName = _delayedGetDisplayName();
					_delayedGetDisplayName = null;
				}
				return _displayName;

			}
			set { this.SetValue(ref _displayName, value); }
		}

		public EnhancedObservableCollection<CustomActionViewModel> CustomActions { get; }

		public ExecutableConfiguration GetConfiguration(Func<object, bool> includeItem)
		{
			// includeItem sees each view model in list order, and ToArray fixes the result before
			// it is returned.
			var includedCustomActions = CustomActions.Where(viewModel => includeItem(viewModel)).Select(viewModel => viewModel.GetConfiguration());
			return new ExecutableConfiguration { Id = PageId, DisplayName = DisplayName, CustomActions = includedCustomActions.ToArray() };
		}
	}
}
