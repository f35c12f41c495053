/*
 * Holds filters, paging and sorting for a list query; unlike its neighbours it has no JsonProperty
 * names, so serialized keys follow the property names.
 */
using System;

namespace Gardaria.Employee.Staff.Travels.Api.Entities.Request
{
    public class MisPeticionesRequest
    {
        public DateTime? From { get; set; }
        public DateTime? To { get; set; }
        public string PNR { get; set; }
        public string Origin { get; set; }
        public string Destination { get; set; }
        public string Number { get; set; }
        /// <summary>
        /// Nullable, so a missing Status can be told apart from zero.
        /// </summary>
        public int? Status { get; set; }
        public string User { get; set; }
        public int PageSize { get; set; }
        public int PageIndex { get; set; }
        public string SortBy { get; set; }
        public int SortDirection { get; set; }
    }
}
