/*
 * Holds the criteria for a holiday filter screen, with FromDate and ToDate inherited from
 * BaseFilterPageModel, plus status ids, user, number and sort pickers. The constructor selects
 * vacation creation date, descending, as the default sort. Sanitize replaces null text with empty
 * strings and null pickers with those defaults before Equals compares two instances. Clone is
 * shallow and shares the status list and pickers. DeepClone copies them, so an edited copy can
 * later be compared against the untouched original.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Services.Models;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Entities.Extensions;
using Gardaria.Employee.Staff.MVVM.Models.Base;

namespace Gardaria.Employee.Staff.MVVM.Models.Holidays
{
    [Serializable]
    public sealed class HolidaysFilterPageModel : BaseFilterPageModel
    {
        public string Number { get; internal set; }
        public List<int> Status { get; set; }
        public string User { get; set; }
        public PickerListItem SortBy { get; set; }
        public PickerListItem SortDirection { get; set; }
        public bool NeedToApplyFilters { get; set; }
        private readonly PickerListItem defaultSort = new PickerListItem { Text = HolidaysSortType.DateVacationCreate.GetTraslationKey(), Value = HolidaysSortType.DateVacationCreate };
        private readonly PickerListItem defaultSortDirection = new PickerListItem 
        { 
            Text = Gardaria.Employee.Staff.Entities.Enums.SortDirection.Descending.GetTraslationKey(), Value = Gardaria.Employee.Staff.Entities.Enums.SortDirection.Descending 
        };

        public HolidaysFilterPageModel()
        {
            FromDate = null;
            ToDate = null;
            Status = new List<int>();
            User = null;
            Number = null;
            SortBy = defaultSort;
            SortDirection = defaultSortDirection;
        }

        public HolidaysFilterPageModel Clone()
        {
            // Shares the Status list and the picker objects with this instance; DeepClone is the
            // variant that copies them.
            return (HolidaysFilterPageModel)MemberwiseClone();
        }

        /// <summary>
        /// Copy that shares nothing editable with this instance: the status list and the sort
        /// pickers are copied, so edits on the filter screen leave the original as it was.
        /// </summary>
        public HolidaysFilterPageModel DeepClone()
        {
            var clone = Clone();
            // A null Status here becomes an empty list in the clone, while a null picker stays
            // null.
            clone.Status = new List<int>(Status ?? new List<int>());
            clone.SortBy = SortBy == null ? null : new PickerListItem { Text = SortBy.Text, Value = SortBy.Value };
            clone.SortDirection = SortDirection == null ? null : new PickerListItem { Text = SortDirection.Text, Value = SortDirection.Value };
            return clone;
        }

        public void Sanitize()
        {
            FromDate = FromDate;
            ToDate = ToDate;
            Status = Status;
            // Equals compares User and Number with ==, where null and empty differ. Sanitizing
            // both sides first makes an unset field match a cleared one.
            User = User ?? string.Empty;
            Number = Number ?? string.Empty;
            SortBy = SortBy ?? defaultSort;
            SortDirection = SortDirection ?? defaultSortDirection;
        }

        /// <summary>
        /// Unlike the sort pickers, a non-empty User or Number counts as a filter here.
        /// </summary>
        public bool HaveFilters
        {
            get
            {
                return FromDate.HasValue ||
                ToDate.HasValue ||
                Status.Count >= 1 ||
                !string.IsNullOrEmpty(User) ||
                !string.IsNullOrEmpty(Number);
            }
        }

        public bool IsApproverUser { get; internal set; }

        /// <summary>
        /// Expects Status, SortBy and SortDirection to be non-null on both sides. Status order
        /// matters because the comparison uses SequenceEqual.
        /// </summary>
        public bool Equals(HolidaysFilterPageModel obj)
        {
            return FromDate == obj.FromDate &&
                ToDate == obj.ToDate &&
                Status.SequenceEqual(obj.Status) &&
                User == obj.User &&
                Number == obj.Number &&
                SortBy.Value.Equals(obj.SortBy.Value) &&
                SortDirection.Value.Equals(obj.SortDirection.Value);
        }
    }
}
