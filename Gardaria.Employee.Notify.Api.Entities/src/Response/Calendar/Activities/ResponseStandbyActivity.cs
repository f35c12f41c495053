/*
 * Represents a stand-by activity with no fields beyond the base response. Its mapper returns an
 * empty StandbyActivity, and FillCommonInformation sets the shared fields afterwards.
 */
using Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities.Base;
using WelsaLin.Domain.Calendar.ValueObject.Activities;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities
{
    public class ResponseStandByActivity : ResponseActivity
    {
        #region CTOR

        public ResponseStandByActivity()
        {

        }


        #endregion
    }

    public static class ResponseStandByActivityExtensions
    {
        public static StandbyActivity ToStandbyActivityEntity(this ResponseStandByActivity context)
        {
            return new StandbyActivity
            {

            };
        }
    }
}
