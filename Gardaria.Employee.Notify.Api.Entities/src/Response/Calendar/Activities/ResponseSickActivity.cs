/*
 * Represents a sick activity, which adds no fields to the base response. Its mapper returns an
 * empty SickActivity whose shared fields are filled afterwards by
 * ResponseActivityExtensions.FillCommonInformation.
 */
using Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities.Base;
using WelsaLin.Domain.Calendar.ValueObject.Activities;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities
{
    public class ResponseSickActivity : ResponseActivity
    {
        #region CTOR

        public ResponseSickActivity()
        {

        }

        #endregion
    }

    public static class ResponseSickActivityExtensions
    {
        public static SickActivity ToSickActivityEntity(this ResponseSickActivity context)
        {
            return new SickActivity
            {

            };
        }
    }
}
