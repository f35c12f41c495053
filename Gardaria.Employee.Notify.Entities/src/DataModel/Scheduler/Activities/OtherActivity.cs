/*
 * Activity with no members of its own beyond the base activity fields.
 */
using Gardaria.Employee.Notify.Entities.DataModel.Scheduler.Base;
namespace Gardaria.Employee.Notify.Entities.DataModel.Scheduler.Activities
{
    public class OtherActivity : Activity
    {
        #region [ Properties ]

        #endregion
    }
}
