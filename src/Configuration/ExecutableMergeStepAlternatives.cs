/*
 * Offers the merge choices for one executable and exposes expansion plus a lock flag. When the
 * selected step changes, both values are set from its kind, and each change raises its own event
 * through SetValue's callback.
 */
using System;
using Cyteno.Emaroo.ViewModels;
namespace Cyteno.Emaroo.Configuration;

public class ExecutableMergeStepAlternatives : ConfigurationMergeStepAlternatives, IExpandable
{
	private bool _isExpanded;

	private bool _isExpandedLocked;

	public bool IsExpanded
	{
		get
		{
			return _isExpanded;
		}
		set
		{
			// HandleIsExpandedChanged is passed to SetValue as the callback that raises
			// IsExpandedChanged.
			SetValue(ref _isExpanded, value, HandleIsExpandedChanged);
		}
	}

	private void HandleIsExpandedChanged()
	{
		OnIsExpandedChanged(EventArgs.Empty);
	}

	public event EventHandler<EventArgs> IsExpandedChanged;

	protected virtual void OnIsExpandedChanged(EventArgs args)
	{
		IsExpandedChanged?.Invoke(this, args);
	}

	public bool IsExpandedLocked
	{
		get
		{
			return _isExpandedLocked;
		}
		set
		{
			SetValue(ref _isExpandedLocked, value, HandleIsExpandedLockedChanged);
		}
	}

	private void HandleIsExpandedLockedChanged()
	{
		this.IsExpandedLockedChanged?.Invoke(this, EventArgs.Empty);
	}

	public event EventHandler<EventArgs> IsExpandedLockedChanged;

	protected override void OnSelectedStepChanged()
	{
		base.OnSelectedStepChanged();
		// Add, Update and Replace map to true; Ignore and Keep map to false; any other kind
		// throws.
		bool isExpanded = SelectedStep.Kind switch
		{
			ConfigurationMergeStepKind.Add => true,
			ConfigurationMergeStepKind.Ignore => false,
			ConfigurationMergeStepKind.Keep => false,
			ConfigurationMergeStepKind.Update or ConfigurationMergeStepKind.Replace => true,
			_ => throw new ArgumentOutOfRangeException($"{nameof(SelectedStep)}.{nameof(SelectedStep.Kind)} has unexpected value {SelectedStep.Kind}."),
		};
		IsExpanded = isExpanded;
		// The lock is the inverse of expansion: Ignore or Keep leave the entry collapsed and
		// locked, while Add, Update or Replace leave it expanded and free.
		IsExpandedLocked = !isExpanded;
	}
}
