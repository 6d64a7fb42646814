/*
 * Offers the merge choices for one custom action and keeps the expansion state of the imported and
 * existing action view models matched to its own. Choosing a step expands the entry for Add,
 * Update and Replace and collapses it for Ignore and Keep. Expansion is never locked here.
 */
using System;
using Cyteno.Emaroo.ViewModels;
namespace Cyteno.Emaroo.Configuration;

public class CustomActionConfigurationMergeStepAlternatives : ConfigurationMergeStepAlternatives, IExpandable
{
	private readonly CustomActionViewModel _viewModelOfImportedCustomAction;

	private readonly CustomActionViewModel _viewModelOfExistingCustomAction;

	private bool _isExpanded;

	public CustomActionConfigurationMergeStepAlternatives(CustomActionViewModel viewModelOfImportedCustomAction, CustomActionViewModel viewModelOfExistingCustomAction)
	{
		_viewModelOfImportedCustomAction = viewModelOfImportedCustomAction;
		_viewModelOfExistingCustomAction = viewModelOfExistingCustomAction;
	}

	public bool IsExpanded
	{
		get
		{
			return _isExpanded;
		}
		set
		{
			// Only a real change is pushed to the view models and raises IsExpandedChanged, so
			// setting the same value again does nothing.
			if (_isExpanded != value)
			{
				_isExpanded = value;
				// Either view model may be null; only the ones present follow the new state.
				if (_viewModelOfImportedCustomAction != null)
				{
					_viewModelOfImportedCustomAction.IsExpanded = value;
				}
				if (_viewModelOfExistingCustomAction != null)
				{
					_viewModelOfExistingCustomAction.IsExpanded = value;
				}
				OnIsExpandedChanged(EventArgs.Empty);
			}
		}
	}

	public event EventHandler<EventArgs> IsExpandedChanged;

	protected virtual void OnIsExpandedChanged(EventArgs args)
	{
		IsExpandedChanged?.Invoke(this, args);
	}

	public bool IsExpandedLocked
	{
		// Always false, and the setter drops any value, so this entry can always be expanded.
		get
		{
			return false;
		}
		set
		{
		}
	}

	public event EventHandler<EventArgs> IsExpandedLockedChanged
	{
		// Handlers are discarded because the lock never changes.
		add
		{
		}
		remove
		{
		}
	}

	protected override void OnSelectedStepChanged()
	{
		base.OnSelectedStepChanged();
		// Any kind not listed throws, so a new step kind must be added here as well.
		IsExpanded = SelectedStep.Kind switch
		{
			ConfigurationMergeStepKind.Add => true,
			ConfigurationMergeStepKind.Ignore => false,
			ConfigurationMergeStepKind.Keep => false,
			ConfigurationMergeStepKind.Update or ConfigurationMergeStepKind.Replace => true,
			_ => throw new ArgumentOutOfRangeException($"{nameof(SelectedStep)}.{nameof(SelectedStep.Kind)} has unexpected value {SelectedStep.Kind}."),
		};
	}
}
