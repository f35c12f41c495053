/*
 * Plain data holder for an airport: City, Country and IataCode, all strings with no checks.
 */
namespace Gardaria.Employee.Staff.Entities.DataModel
{
    public class Airport
    {
        #region Public Properties

        public string City { get; set; }

        public string Country { get; set; }

        public string IataCode { get; set; }

        #endregion Public Properties
    }
}
