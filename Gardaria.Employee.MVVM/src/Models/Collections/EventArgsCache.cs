/*
 * Shares single, reused event-argument instances for count, indexer and reset notifications, so
 * raising these events needs no new allocation each time.
 */
using System.Collections.Specialized;
using System.ComponentModel;

namespace Gardaria.Employee.MVVM.Models.Collections
{
    internal static class EventArgsCache
    {
        internal static readonly PropertyChangedEventArgs CountPropertyChanged = new PropertyChangedEventArgs("Count");
        /// <summary>
        /// "Item[]" is the property name that bindings watch for indexer changes.
        /// </summary>
        internal static readonly PropertyChangedEventArgs IndexerPropertyChanged = new PropertyChangedEventArgs("Item[]");
        internal static readonly NotifyCollectionChangedEventArgs ResetCollectionChanged = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
    }
}
