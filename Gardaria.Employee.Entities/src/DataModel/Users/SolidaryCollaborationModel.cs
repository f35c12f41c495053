namespace Gardaria.Employee.Entities.DataModel.Users
{
    /// <summary>
    /// The solidarity collaboration text shown to the user: title, summary and detail.
    /// </summary>
    public class SolidaryCollaborationModel
    {
        public string Title { get; set; }
        public string Resumen { get; set; }
        public string Detalle { get; set; }
    }
}
