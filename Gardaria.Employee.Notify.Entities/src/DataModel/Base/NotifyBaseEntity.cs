/*
 * Gives Notify entities their own name for BaseEntity, adding nothing.
 */
using Gardaria.Employee.Entities.DataModel.Base;

namespace Gardaria.Employee.Notify.Entities.DataModel.Base
{
    public class NotifyBaseEntity : BaseEntity { }
}
