using System;
using System.Collections.Generic;

namespace Gardaria.Employee.Staff.Entities.DataModel
{
    /// <summary>
    /// Filter, paging and sorting of the user's own expense notes, as sent to the expenses API.
    /// </summary>
    public class GetOwnRequest
    {
        /// <summary>
        /// Date bounds; the list sends DateTime.MinValue and DateTime.MaxValue for no bound.
        /// </summary>
        public DateTime From { get; set; }

        public DateTime To { get; set; }

        public string ExpenseNumber { get; set; }

        public string User { get; set; }

        public string Ceco { get; set; }

        /// <summary>
        /// Expense statuses to include; an empty list means every status.
        /// </summary>
        public List<int> Status { get; set; }

        public int PageIndex { get; set; }

        public int PageSize { get; set; }

        /// <summary>
        /// The API value of the sort field, for example "date".
        /// </summary>
        public string SortBy { get; set; }

        /// <summary>
        /// 0 ascending, 1 descending.
        /// </summary>
        public int SortDirection { get; set; }
    }
}
