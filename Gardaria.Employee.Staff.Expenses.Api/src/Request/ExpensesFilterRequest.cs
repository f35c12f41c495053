/*
 * Filter, paging and sort values for an expense query; From and To are strings, and unset requests
 * default to PageIndex 0, PageSize 10 and SortBy "Number".
 */
using System.Collections.Generic;

namespace Gardaria.Employee.Staff.Expenses.Api.Entities.Request
{
    public class ExpensesFilterRequest
    {
        public string From { get; set; }

        public string To { get; set; }

        public string User { get; set; }

        public string Number { get; set; }

        public string Ceco { get; set; }

        public string EnRepresentacionDe { get; set; }

        public List<int> Status { get; set; }

        public int PageIndex { get; set; }

        public int PageSize { get; set; } = 10;

        public int SortDirection { get; set; }

        /// <summary>
        /// nameof yields "Number" and follows any rename of that property.
        /// </summary>
        public string SortBy { get; set; } = nameof(Number);
    }
}
