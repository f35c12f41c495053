/*
 * Gives Notify entities their own name for SyncBaseEntity, adding nothing.
 */
using Gardaria.Employee.Entities.DataModel.Base;

namespace Gardaria.Employee.Notify.Entities.DataModel.Base
{
    public class NotifySyncBaseEntity : SyncBaseEntity { }
}
