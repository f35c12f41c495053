// Stand-in for MvvmCross: an ObservableCollection with range operations.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace MvvmCross.ViewModels
{
    /// <summary>
    /// Range operations change the collection in one go and raise a single Reset notification
    /// instead of one per item.
    /// </summary>
    public class MvxObservableCollection<T> : ObservableCollection<T>
    {
        public MvxObservableCollection()
        {
        }

        public MvxObservableCollection(IEnumerable<T> items)
            : base(items)
        {
        }

        /// <summary>
        /// Appends <paramref name="items"/> at the end.
        /// </summary>
        public void AddRange(IEnumerable<T> items)
        {
            CheckReentrancy();
            var added = false;
            foreach (var item in items.ToList())
            {
                Items.Add(item);
                added = true;
            }

            if (added)
            {
                RaiseReset();
            }
        }

        /// <summary>
        /// Removes each of <paramref name="items"/> (its first occurrence) that is in the collection.
        /// </summary>
        public void RemoveItems(IEnumerable<T> items)
        {
            CheckReentrancy();
            var removed = false;
            foreach (var item in items.ToList())
            {
                removed |= Items.Remove(item);
            }

            if (removed)
            {
                RaiseReset();
            }
        }

        private void RaiseReset()
        {
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
