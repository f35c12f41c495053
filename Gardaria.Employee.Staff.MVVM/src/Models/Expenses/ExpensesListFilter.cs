/*
 * Filters an in-memory sequence of expense list items by status, by an inclusive date range and,
 * for approvers only, by owner name. Filter applies the three checks in turn. Each check runs only
 * when its criterion is set and the sequence so far is non-null and has at least one item. The
 * result is built with LINQ Where, so the predicates run when the caller enumerates it.
 * IsApproverUser is set once in the constructor and carried over by Clone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.MVVM.Models.Base;

namespace Gardaria.Employee.Staff.MVVM.Models.Expenses
{
    [Serializable]
    public class ExpensesListFilter : BaseFilterPageModel
    {
        public bool IsApproverUser { get; private set; }
        public string Name { get; set; }

        public List<ExpenseStatus> Status { get; set; } = new List<ExpenseStatus>();

        public ExpensesListFilter(bool isApproverUser = false)
        {
            IsApproverUser = isApproverUser;
        }

        public void ClearFilters()
        {
            FromDate = null;
            ToDate = null;
            // A new list is assigned rather than the current one cleared, so a clone that shares
            // the old list keeps its statuses. A non-approver's Name is left as it was.
            Status = new List<ExpenseStatus>();

            if (IsApproverUser)
            {
                Name = string.Empty;
            }
        }

        public ExpensesListFilter Clone()
        {
            // The clone gets the same Status list reference, not a copy.
            return new ExpensesListFilter(IsApproverUser)
            {
                Status = Status,
                FromDate = FromDate,
                ToDate = ToDate,
                Name = Name
            };
        }

        public IEnumerable<ExpensesListItem> Filter(IEnumerable<ExpensesListItem> items)
        {
            // A null or empty input is returned unchanged, because every step is skipped.
            var toReturn = items;

            // IsSuitableList calls Any, which enumerates the chain built so far up to its first
            // element before the next filter is added.
            if (IsSuitableList(toReturn) && Status.Any())
            {
                toReturn = FilterByStatus(toReturn);
            }

            if (IsSuitableList(toReturn) && (FromDate.HasValue || ToDate.HasValue))
            {
                toReturn = FilterByDates(toReturn);
            }

            if (IsSuitableList(toReturn) && IsApproverUser && !string.IsNullOrWhiteSpace(Name))
            {
                toReturn = FilterByName(toReturn);
            }

            return toReturn;
        }

        private IEnumerable<ExpensesListItem> FilterByStatus(IEnumerable<ExpensesListItem> items)
        {
            return items.Where(CheckExpenseByStatus);
        }

        /// <summary>
        /// Only Pending, Confirmed, Denied and Draft can match; a selected status outside these four
        /// matches nothing. A null State is compared as the enum's default value.
        /// </summary>
        private bool CheckExpenseByStatus(ExpensesListItem item)
        {
            if (Status.Contains(ExpenseStatus.Pending) && item.State.GetValueOrDefault() == ExpenseStatus.Pending) return true;
            if (Status.Contains(ExpenseStatus.Confirmed) && item.State.GetValueOrDefault() == ExpenseStatus.Confirmed) return true;
            if (Status.Contains(ExpenseStatus.Denied) && item.State.GetValueOrDefault() == ExpenseStatus.Denied) return true;
            if (Status.Contains(ExpenseStatus.Draft) && item.State.GetValueOrDefault() == ExpenseStatus.Draft) return true;

            return false;
        }

        private IEnumerable<ExpensesListItem> FilterByDates(IEnumerable<ExpensesListItem> items)
        {
            return items.Where(CheckExpenseByDate);
        }

        private bool CheckExpenseByDate(ExpensesListItem item)
        {
            // An item without OrdenableDate is excluded whenever either bound is set. If neither
            // bound is set, FilterByDates is not called at all.
            if (item.OrdenableDate == null && (FromDate.HasValue || ToDate.HasValue)) return false;

            DateTime itemDate = item.OrdenableDate.Value;

            // Both bounds are inclusive and compare the full DateTime, time included. With ToDate
            // at midnight of a given day, an item at 10:00 that same day is excluded.
            if (FromDate.HasValue && ToDate.HasValue)
                return itemDate >= FromDate.Value && itemDate <= ToDate.Value;

            if (FromDate.HasValue)
                return itemDate >= FromDate.Value;

            if (ToDate.HasValue)
                return itemDate <= ToDate.Value;

            return true;
        }

        private IEnumerable<ExpensesListItem> FilterByName(IEnumerable<ExpensesListItem> items)
        {
            return items.Where(CheckExpenseByName);
        }

        private bool CheckExpenseByName(ExpensesListItem item)
        {
            // The match is a case-insensitive substring test, so "ana" matches "Mariana". It
            // expects OwnerName to be non-null.
            return item.OwnerName.ToLowerInvariant().Contains(Name.ToLowerInvariant());
        }

        private bool IsSuitableList(IEnumerable<ExpensesListItem> items)
        {
            return items != null && items.Any();
        }
    }
}
