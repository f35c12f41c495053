/*
 * Stores an airport with its country; SQLite-Net Extensions serializes Country as text into
 * CountryBlobbed, which is the column that holds it.
 */
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Entities.DataModel.Base;

namespace Gardaria.Employee.Notify.Entities.DataModel.Airport.v2
{
    public class Airport
    {
        public string IataCode { get; set; }
        public string Name { get; set; }
        [TextBlob("CountryBlobbed")]
        public Country Country { get; set; }
        public string CountryBlobbed { get; set; }
    }
}
