/*
 * Keeps check states of the tree in step in both directions. A true or false set on a node goes
 * down to its enabled children, and every change makes the parent recompute its own state from its
 * enabled children. A node learns of its children only through the collection's change event,
 * which sets each child's parent reference.
 */
using System.Collections.Specialized;
using System.Linq;

namespace Cyteno.Emaroo.ViewModels
{
    /// <summary>
    /// Node of a tree with check boxes. Checking or unchecking a node does the same to its enabled
    /// children; a parent shows checked, unchecked or undetermined (null) from its children.
    /// </summary>
    public class CheckBoxTreeViewNodeViewModel : ViewModel
    {
        /// <summary>
        /// Set only by the owning node's HandleChildrenChanged; null for a root, where the upward
        /// recompute stops.
        /// </summary>
        private CheckBoxTreeViewNodeViewModel _parent;
        private bool? _isChecked;
        private bool _isEnabled = true;
        private bool _isVisible;
        private bool _isExpanded;
        /// <summary>
        /// True only while UpdateFromChildren assigns IsChecked, so that the computed state is not
        /// pushed back down to the children.
        /// </summary>
        private bool _updatingFromChildren;

        public CheckBoxTreeViewNodeViewModel(object item, bool isChecked, bool isVisible, bool isExpanded)
        {
            Item = item;
            _isChecked = isChecked;
            _isVisible = isVisible;
            _isExpanded = isExpanded;
            Children = new EnhancedObservableCollection<CheckBoxTreeViewNodeViewModel>();
            Children.CollectionChanged += HandleChildrenChanged;
        }

        public object Item { get; }

        public EnhancedObservableCollection<CheckBoxTreeViewNodeViewModel> Children { get; }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { SetValue(ref _isEnabled, value); }
        }

        /// <summary>
        /// Whether the node shows its own check box.
        /// </summary>
        public bool IsVisible
        {
            get { return _isVisible; }
            set { SetValue(ref _isVisible, value); }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { SetValue(ref _isExpanded, value); }
        }

        public bool? IsChecked
        {
            get { return _isChecked; }
            set { SetValue(ref _isChecked, value, HandleIsCheckedChanged); }
        }

        private void HandleIsCheckedChanged()
        {
            // Null, the mixed state, is never pushed down, and disabled children are skipped.
            // SetValue calls this handler only on a real change, so assigning an unchanged value
            // ends the recursion.
            if (!_updatingFromChildren && _isChecked.HasValue)
            {
                foreach (var child in Children.Where(child => child.IsEnabled))
                {
                    child.IsChecked = _isChecked;
                }
            }

            // Runs after every change, whatever its source, so a change keeps climbing towards the
            // root.
            _parent?.UpdateFromChildren();
        }

        private void UpdateFromChildren()
        {
            var enabledChildren = Children.Where(child => child.IsEnabled).ToList();
            if (enabledChildren.Count == 0)
            {
                return;
            }

            bool? state = enabledChildren[0].IsChecked;
            // Example: enabled children true and true give true; true and false give null.
            if (enabledChildren.Any(child => child.IsChecked != state))
            {
                state = null;
            }

            // The finally block resets the flag even if a change handler throws.
            try
            {
                _updatingFromChildren = true;
                IsChecked = state;
            }
            finally
            {
                _updatingFromChildren = false;
            }
        }

        private void HandleChildrenChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any change to the collection, a reset included, sets the parent of every current
            // child.
            foreach (var child in Children)
            {
                child._parent = this;
            }
        }
    }
}
