/*
 * Activity whose Legend joins Title and Description with " | "; a null part becomes empty, e.g.
 * "Intro | ".
 */
using Gardaria.Employee.Notify.Entities.DataModel.Scheduler.Base;
namespace Gardaria.Employee.Notify.Entities.DataModel.Scheduler.Activities
{
    public class ElearningActivity : Activity
    {
        #region [ Properties ]
        
        public string Legend => Title + " | " + Description;

        #endregion
    }
}
