/*
 * Extends TravelModelRequest with manager fields, taxes and display texts for both airports; TaxIn
 * is nullable while TaxOut defaults to zero.
 */
using Gardaria.Employee.Staff.Travels.Api.Entities.Request;

namespace Gardaria.Employee.Staff.Travels.Api.Entities.Response
{
    public class ResponseTravelModel : TravelModelRequest
    {
        public string Manager { get; set; }

        public string ManagerName { get; set; }

        public decimal? TaxIn { get; set; }

        public decimal TaxOut { get; set; }

        public string OriginDisplayText { get; set; }

        public string DestinationDisplayText { get; set; }
    }
}
