/*
 * Holds the criteria for an expenses filter screen: an optional date range, several text fields, a
 * list of status ids, a user, and two picker items for the sort field and direction. The
 * constructor leaves the text fields null and selects creation date, descending, as the sort.
 * Sanitize turns nulls into empty strings or the default pickers, so two instances can then be
 * compared field by field with Equals. Clone makes a shallow copy, so the Status list and the
 * picker items are shared with the original.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Services.Models;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Entities.Extensions;

namespace Gardaria.Employee.Staff.MVVM.Models.Expenses
{
    [Serializable]
    public sealed class ExpensesFilterPageModel
    {
        public DateTime? From { get; set; }
        public DateTime? To { get; set; }
        public string Number { get; internal set; }
        public string Ceco { get; set; }
        public string EnRepresentacionDe { get; set; }
        public List<int> Status { get; set; }
        public string User { get; set; }
        public PickerListItem SortBy { get; set; }
        public PickerListItem SortDirection { get; set; }
        public bool NeedToApplyFilters { get; set; }
        /// <summary>
        /// Each instance builds its own default pickers, and Sanitize falls back to them. As a
        /// result, after Sanitize SortBy and SortDirection are not null.
        /// </summary>
        private readonly PickerListItem defaultSort = new PickerListItem { Text = ExpensesSortType.DateExpensesCreate.GetTraslationKey(), Value = ExpensesSortType.DateExpensesCreate };
        private readonly PickerListItem defaultSortDirection = new PickerListItem 
        { 
            Text = Gardaria.Employee.Staff.Entities.Enums.SortDirection.Descending.GetTraslationKey(), Value = Gardaria.Employee.Staff.Entities.Enums.SortDirection.Descending 
        };

        public ExpensesFilterPageModel()
        {
            From = null;
            To = null;
            Number = null;
            Ceco = null;
            EnRepresentacionDe = null;
            Status = new List<int>();
            User = null;
            SortBy = defaultSort;
            SortDirection = defaultSortDirection;
        }

        public ExpensesFilterPageModel Clone()
        {
            // MemberwiseClone copies references, so adding to or removing from the clone's Status
            // list also changes this instance's list.
            return (ExpensesFilterPageModel)MemberwiseClone();
        }

        public void Sanitize()
        {
            From = From;
            To = To;
            // Equals compares strings with ==, where null and empty differ. Sanitizing both sides
            // first makes an untouched field compare equal to a cleared one.
            Number = Number ?? string.Empty;
            Ceco = Ceco ?? string.Empty;
            EnRepresentacionDe = EnRepresentacionDe ?? string.Empty;
            Status = Status;
            User = User ?? string.Empty;
            SortBy = SortBy ?? defaultSort;
            SortDirection = SortDirection ?? defaultSortDirection;
        }

        /// <summary>
        /// Expects Status, SortBy and SortDirection to be non-null on both instances. Status is
        /// compared in order, so [1, 2] and [2, 1] are not equal.
        /// </summary>
        public bool Equals(ExpensesFilterPageModel obj)
        {
            return From == obj.From &&
                To == obj.To &&
                Number == obj.Number &&
                Ceco == obj.Ceco &&
                EnRepresentacionDe == obj.EnRepresentacionDe &&
                Status.SequenceEqual(obj.Status) &&
                User == obj.User &&
                SortBy.Value.Equals(obj.SortBy.Value) &&
                SortDirection.Value.Equals(obj.SortDirection.Value);
        }

        /// <summary>
        /// User and the sort pickers are not counted. A model with only User set, or only a
        /// non-default sort, reports no filters.
        /// </summary>
        public bool HaveFilters
        {
            get
            {
                return From.HasValue ||
                To.HasValue ||
                Status.Count >= 1 ||
                !string.IsNullOrEmpty(Number) ||
                !string.IsNullOrEmpty(Ceco) ||
                !string.IsNullOrEmpty(EnRepresentacionDe);
            }
        }

        public bool IsApproverUser { get; internal set; }
    }
}
