namespace Gardaria.Employee.Entities.DataModel.Users
{
    /// <summary>
    /// An airport the user may travel from: code, name and the text shown in lists.
    /// </summary>
    public class AirportModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string DisplayText { get; set; }
    }
}
