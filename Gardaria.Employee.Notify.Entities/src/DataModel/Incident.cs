/*
 * Stored incident choice with a title, display order and deprecated flag, tied to a type by the
 * string IncidentTypeId.
 */
using Gardaria.Employee.Notify.Entities.DataModel.Base;

namespace Gardaria.Employee.Notify.Entities.DataModel
{
    public class Incident : NotifyBaseEntity
    {
        public string Title { get; set; }
        public int DisplayOrder { get; set; }
        public bool Deprecated { get; set; }
        public string IncidentTypeId { get; set; }
    }
}
