using System;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Services.Models;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Entities.Extensions;
using Gardaria.Employee.Staff.MVVM.Models.Base;

namespace Gardaria.Employee.Staff.MVVM.Models.Uniformity
{
    /// <summary>
    /// Holds the uniform orders filter (dates, statuses and sort); the filter screen edits a copy
    /// and the orders list compares it with the defaults to show whether filters are active.
    /// </summary>
    [Serializable]
    public sealed class OrdersFilterPageModel : BaseFilterPageModel
    {
        public List<int> Status { get; set; }
        public PickerListItem SortBy { get; set; }
        public PickerListItem SortDirection { get; set; }
        public bool NeedToApplyFilters { get; set; }

        /// <summary>
        /// Pilots order from their own catalogue; the flag travels with the filter so a reset keeps
        /// it, and it is not compared by Equals.
        /// </summary>
        public bool IsPilot { get; set; }

        private readonly PickerListItem defaultSort = new PickerListItem { Text = OrderSortType.CreatedAt.GetTraslationKey(), Value = OrderSortType.CreatedAt };
        private readonly PickerListItem defaultSortDirection = new PickerListItem
        {
            Text = Gardaria.Employee.Staff.Entities.Enums.SortDirection.Descending.GetTraslationKey(), Value = Gardaria.Employee.Staff.Entities.Enums.SortDirection.Descending
        };

        public OrdersFilterPageModel()
        {
            FromDate = null;
            ToDate = null;
            Status = new List<int>();
            SortBy = defaultSort;
            SortDirection = defaultSortDirection;
        }

        /// <summary>
        /// Copy that shares nothing editable with this instance: the status list is copied, so
        /// ticking a status on the copy leaves the original as it was.
        /// </summary>
        public OrdersFilterPageModel DeepClone()
        {
            var clone = (OrdersFilterPageModel)MemberwiseClone();
            clone.Status = new List<int>(Status ?? new List<int>());
            clone.SortBy = SortBy == null ? null : new PickerListItem { Text = SortBy.Text, Value = SortBy.Value };
            clone.SortDirection = SortDirection == null ? null : new PickerListItem { Text = SortDirection.Text, Value = SortDirection.Value };
            return clone;
        }

        /// <summary>
        /// Restores a missing status list and the default sort pickers, so Equals can compare two
        /// instances without null checks.
        /// </summary>
        public void Sanitize()
        {
            Status = Status ?? new List<int>();
            SortBy = SortBy ?? defaultSort;
            SortDirection = SortDirection ?? defaultSortDirection;
        }

        /// <summary>
        /// Sorting is not counted as a filter; only dates and statuses are.
        /// </summary>
        public bool HaveFilters => FromDate.HasValue || ToDate.HasValue || Status.Count >= 1;

        public bool Equals(OrdersFilterPageModel obj)
        {
            // Status is compared by order; obj and both sort pickers must be non-null.
            return FromDate == obj.FromDate &&
                ToDate == obj.ToDate &&
                Status.SequenceEqual(obj.Status) &&
                SortBy.Value.Equals(obj.SortBy.Value) &&
                SortDirection.Value.Equals(obj.SortDirection.Value);
        }
    }
}
