/*
 * Country data with an id, codes, name, Currcy, three Schengen flags and a Language from the
 * data-model namespace rather than ResponseLanguage. It has no behaviour of its own.
 */
using Gardaria.Employee.Notify.Entities.DataModel.Flight;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Flight
{
    public class ResponseCountry
    {
        public int Id { get; set; }
        public string CountryCode { get; set; }
        public string Name { get; set; }
        public short Currcy { get; set; }
        public bool Schengen { get; set; }
        public bool NoSchengen_A { get; set; }
        public bool NoSchengen_B { get; set; }
        public Language Language { get; set; }
    }
}
