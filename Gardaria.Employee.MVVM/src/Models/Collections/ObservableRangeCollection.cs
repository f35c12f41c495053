using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Gardaria.Employee.MVVM.Models.Collections
{
    /// <summary>
    /// Observable collection that can take many items at once and tell its observers with a single
    /// reset, instead of one notification per item.
    /// </summary>
    public class ObservableRangeCollection<T> : ObservableCollection<T>
    {
        public ObservableRangeCollection()
        {
        }

        public ObservableRangeCollection(IEnumerable<T> collection)
            : base(collection)
        {
        }

        /// <summary>
        /// Appends the items in their order and raises Count, the indexer and a collection reset
        /// once; adding nothing raises nothing.
        /// </summary>
        public void AddRange(IEnumerable<T> collection)
        {
            CheckReentrancy();

            var added = false;
            foreach (var item in collection)
            {
                Items.Add(item);
                added = true;
            }

            if (!added)
            {
                return;
            }

            OnPropertyChanged(EventArgsCache.CountPropertyChanged);
            OnPropertyChanged(EventArgsCache.IndexerPropertyChanged);
            OnCollectionChanged(EventArgsCache.ResetCollectionChanged);
        }
    }
}
