/*
 * Stored phone entry made of a description and the number as text.
 */
using Gardaria.Employee.Notify.Entities.DataModel.Base;

namespace Gardaria.Employee.Notify.Entities.DataModel
{
    public class PhoneNumber: NotifyBaseEntity
    {
        public string PhoneDescription { get; set; }
        public string Number { get; set; }
    }
}
