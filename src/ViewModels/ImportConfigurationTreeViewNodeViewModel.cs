/*
 * Wraps any item as a node of the import tree and keeps a filtered view of its child nodes. When
 * the item implements IExpandable, the item's IsExpanded is the source of truth and its
 * IsExpandedLocked decides IsExpandable. Changes on either side are passed to the other and raised
 * as property changes.
 */
using System;
using System.ComponentModel;
using System.Windows.Data;


namespace Cyteno.Emaroo.ViewModels
{
	public class ImportConfigurationTreeViewNodeViewModel : ViewModel, ICustomIndentation
	{
		private readonly IExpandable _expandableItem;
		private readonly ICustomIndentation _itemWithCustomIndentation;
		private object _item;
		private bool _isExpandable;
		private bool _isExpanded;
		private bool _isVisible = true;

		/// <summary>
		/// isExpandable applies only to items that are not IExpandable, and those nodes start
		/// expanded.
		/// </summary>
		public ImportConfigurationTreeViewNodeViewModel(object item, bool isExpandable = false)
		{
			Item = item;
			_expandableItem = item as IExpandable;
			if (_expandableItem != null)
			{
				_expandableItem.IsExpandedChanged += HandleIsExpandedChangedInNodeItem;
				_expandableItem.IsExpandedLockedChanged += HandleIsExpandedLockedChangedInNodeItem;
				_isExpanded = _expandableItem.IsExpanded;
				_isExpandable = !_expandableItem.IsExpandedLocked;
			}
			else
			{
				_isExpanded = true;
				_isExpandable = isExpandable;
			}

			_itemWithCustomIndentation = item as ICustomIndentation;

			AllChildren = new EnhancedObservableCollection<ImportConfigurationTreeViewNodeViewModel>();
			AllChildren.CollectionChanged += HandleAllChildrenChanged;
			// The view hides children whose IsVisible is false. HandleAllChildrenChanged refreshes
			// it on every collection change.
			VisibleChildren = CollectionViewSource.GetDefaultView(AllChildren);
			VisibleChildren.Filter = OnlyVisibleNodesFilter;
		}

		private void HandleAllChildrenChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// Refresh the collection of child view models whenever the actual nodes are changed.
			VisibleChildren.Refresh();
		}

		private static bool OnlyVisibleNodesFilter(object item)
		{
			ImportConfigurationTreeViewNodeViewModel importConfigurationTreeViewNodeViewModel = item as ImportConfigurationTreeViewNodeViewModel;
			// Always show non-ImportConfigurationTreeViewNodeViewModel items.
			if (importConfigurationTreeViewNodeViewModel == null) return true;

			return importConfigurationTreeViewNodeViewModel.IsVisible;
		}

		public object Item
		{
			get { return _item; }
			set { SetValue(ref _item, value); }
		}

		public EnhancedObservableCollection<ImportConfigurationTreeViewNodeViewModel> AllChildren { get; }

		public ICollectionView VisibleChildren { get; }

		public bool IsVisible
		{
			get { return _isVisible; } 
			set { SetValue(ref _isVisible, value); }
		}

		public bool IsExpandable
		{
			get { return _isExpandable; }
			set { SetValue(ref _isExpandable, value); }
		}

		public bool IsExpanded
		{
			// Reads through to the IExpandable item when there is one, so the field may lag behind
			// it.
			get { return _expandableItem?.IsExpanded ?? _isExpanded; }
			set { SetIsExpandedInternal(IsExpanded, value); }
		}

		/// <summary>
		/// Writing to the item raises its IsExpandedChanged. The handler then sees equal values and
		/// returns early, which ends the round trip.
		/// </summary>
		private void SetIsExpandedInternal(bool oldValue, bool newValue)
		{
			if (oldValue == newValue) return;
			_isExpanded = newValue;
			if (_expandableItem != null) _expandableItem.IsExpanded = _isExpanded;
			RaiseChanged(nameof(IsExpanded));
		}

		/// <summary>
		/// Compares against the field rather than the getter, because the getter already returns
		/// the item's new value.
		/// </summary>
		private void HandleIsExpandedChangedInNodeItem(object sender, EventArgs e)
		{
			SetIsExpandedInternal(_isExpanded, _expandableItem.IsExpanded);
		}

		private void HandleIsExpandedLockedChangedInNodeItem(object sender, EventArgs e)
		{
			if (_expandableItem == null) return;
			IsExpandable = !_expandableItem.IsExpandedLocked;
		}

		public double GetIndentation()
		{
			// Zero when the item does not supply its own indentation.
			return _itemWithCustomIndentation?.GetIndentation() ?? 0;
		}
	}
}
