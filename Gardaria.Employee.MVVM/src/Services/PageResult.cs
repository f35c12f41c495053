/*
 * Pairs a count with a read-only list of items as an immutable value. The equality operators
 * require the same list instance and equal counts. Equals defers to the list's own Equals, which
 * for List<T> is also reference equality. A null list is replaced by a new empty list, so two
 * results built from null are not equal to each other or to Empty.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;

namespace Gardaria.Employee.MVVM.Services
{
    public readonly struct PageResult<TItem>
    {
        [NotNull]
        public static readonly PageResult<TItem> Empty = new PageResult<TItem>(0, new List<TItem>());

        public PageResult(int totalCount, [NotNull] IReadOnlyList<TItem> items)
        {
            this.TotalCount = totalCount;
            this.Items = items ?? Enumerable.Empty<TItem>().ToList();
        }

        public int TotalCount { get; }

        [NotNull]
        public IReadOnlyList<TItem> Items { get; }

        public static bool operator ==(PageResult<TItem> p1, PageResult<TItem> p2)
        {
            return ReferenceEquals(p1.Items, p2.Items) && p1.TotalCount == p2.TotalCount;
        }

        public static bool operator !=(PageResult<TItem> p1, PageResult<TItem> p2)
        {
            return !ReferenceEquals(p1.Items, p2.Items) || p1.TotalCount != p2.TotalCount;
        }

        public bool Equals(PageResult<TItem> other)
        {
            return this.TotalCount == other.TotalCount && Equals(this.Items, other.Items);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            if (obj is PageResult<TItem> result)
                return Equals(result);

            return false;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Unchecked lets the multiply wrap on overflow; for example, TotalCount 3 gives
                // 1191 before the XOR. The null check covers a default-constructed struct.
                return (TotalCount * 397) ^ (this.Items != null ? this.Items.GetHashCode() : 0);
            }
        }
    }
}
