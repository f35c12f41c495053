/*
 * Holds one page of results plus totals; TotalCount and TotalPages are set by the producer, not
 * computed from CurrentPage.
 */
using System.Collections.Generic;

namespace Gardaria.Employee.Api.Entities.Response
{
    public class ResponsePaginated<T>
    {
        public List<T> CurrentPage { get; set; }

        public int TotalCount { get; set; }

        public int TotalPages { get; set; }
    }
}
