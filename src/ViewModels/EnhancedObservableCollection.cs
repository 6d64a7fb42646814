/*
 * Adds bulk edits and relaying of item changes to ObservableCollection. While a bulk action runs,
 * the overridden On methods drop every event. When the outermost action ends, Count, the indexer
 * and a Reset are each raised once. Each item's PropertyChanged is subscribed on insert,
 * unsubscribed on replace, removal and clear, and passed on as ItemChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Cyteno.Emaroo.ViewModels
{
    /// <summary>
    /// Observable collection with bulk changes that raise a single reset, and an ItemChanged event
    /// that relays the property changes of its items.
    /// </summary>
    public class EnhancedObservableCollection<T> : ObservableCollection<T>
        where T : INotifyPropertyChanged
    {
        /// <summary>
        /// Stays true for the whole outermost bulk action; nested calls see it set and leave it
        /// alone.
        /// </summary>
        private bool _suppressNotifications;

        public event EventHandler<ItemChangedEventArgs<T>> ItemChanged;

        public void AddRange(IEnumerable<T> items)
        {
            PerformBulkAction(() =>
            {
                foreach (var item in items)
                {
                    Add(item);
                }
            });
        }

        /// <summary>
        /// Clear and the adds share one bulk action, so listeners get one Reset instead of a Reset
        /// plus one Add per item.
        /// </summary>
        public void ReplaceAllItems(IEnumerable<T> items)
        {
            PerformBulkAction(() =>
            {
                Clear();
                foreach (var item in items)
                {
                    Add(item);
                }
            });
        }

        /// <summary>
        /// Runs the action with change notifications held back, then raises one reset. Nested calls
        /// raise the reset only at the end of the outermost one.
        /// </summary>
        public void PerformBulkAction(Action action)
        {
            if (_suppressNotifications)
            {
                action();
                return;
            }

            // Finally clears the flag before raising, so these events pass the overrides. It also
            // runs when the action throws, so listeners still resynchronize with a partly changed
            // collection.
            try
            {
                _suppressNotifications = true;
                action();
            }
            finally
            {
                _suppressNotifications = false;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
                OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        /// <summary>
        /// Only the collection's own events are held back; ItemChanged is still raised during a
        /// bulk action.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (!_suppressNotifications)
            {
                base.OnCollectionChanged(e);
            }
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (!_suppressNotifications)
            {
                base.OnPropertyChanged(e);
            }
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            Attach(item);
        }

        protected override void SetItem(int index, T item)
        {
            Detach(this[index]);
            base.SetItem(index, item);
            Attach(item);
        }

        protected override void RemoveItem(int index)
        {
            Detach(this[index]);
            base.RemoveItem(index);
        }

        /// <summary>
        /// Items are detached before the base clear because the Reset it raises names no removed
        /// items.
        /// </summary>
        protected override void ClearItems()
        {
            foreach (var item in this)
            {
                Detach(item);
            }

            base.ClearItems();
        }

        private void Attach(T item)
        {
            if (item != null)
            {
                // An item added twice is subscribed twice, so it raises ItemChanged twice for each
                // change until both copies are removed.
                item.PropertyChanged += HandleItemPropertyChanged;
            }
        }

        private void Detach(T item)
        {
            if (item != null)
            {
                item.PropertyChanged -= HandleItemPropertyChanged;
            }
        }

        private void HandleItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ItemChanged?.Invoke(this, new ItemChangedEventArgs<T>((T)sender, e.PropertyName));
        }
    }
}
