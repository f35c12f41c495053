/*
 * Abstract activity base that adds a Facility for training-type activities.
 */
namespace Gardaria.Employee.Notify.Entities.DataModel.Scheduler.Base
{
    public abstract class TrainingActivity : Activity
    {
        #region [ Properties ]

        public Facility Facility { get; set; }

        #endregion
    }
}
