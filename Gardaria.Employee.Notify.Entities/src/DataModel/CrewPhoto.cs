/*
 * Stored entity pairing a numeric crew id with that crew member's photo bytes.
 */
using Gardaria.Employee.Notify.Entities.DataModel.Base;

namespace Gardaria.Employee.Notify.Entities.DataModel
{
    public class CrewPhoto : NotifyBaseEntity
    {
        public int CrewId { get; set; }
        public byte[] Photo { get; set; }
    }
}
