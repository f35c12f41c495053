using System;

namespace Gardaria.Employee.Entities.DataModel.Users
{
    /// <summary>
    /// An airport the user may travel from: code, name and the text shown in lists. Serializable,
    /// as the bookings filter that holds it is deep-copied through serialization.
    /// </summary>
    [Serializable]
    public class AirportModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string DisplayText { get; set; }
    }
}
