/*
 * Represents the activity that the converter picks when the group is "UnGrouped", and it adds no
 * fields of its own. Its mapper returns an empty UnGroupedActivity, and FillCommonInformation
 * supplies the shared fields.
 */
using Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities.Base;
using WelsaLin.Domain.Calendar.ValueObject.Activities;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities
{
    public class ResponseUnGroupedActivity : ResponseActivity
    {
        #region CTOR


        public ResponseUnGroupedActivity()
        {

        }
        #endregion
    }

    public static class ResponseUnGroupedActivityExtensions
    {
        public static UnGroupedActivity ToUnGroupedActivityEntity(this ResponseUnGroupedActivity context)
        {
            return new UnGroupedActivity
            {

            };
        }
    }
}
