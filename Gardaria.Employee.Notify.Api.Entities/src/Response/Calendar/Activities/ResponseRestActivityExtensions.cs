/*
 * Maps a rest response to an empty RestActivity. The type alone marks the kind, and
 * FillCommonInformation adds the shared fields afterwards.
 */
using WelsaLin.Domain.Calendar.ValueObject.Activities;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities
{
    public static class ResponseRestActivityExtensions
    {
        public static RestActivity ToRestActivityEntity(this ResponseRestActivity context)
        {
            return new RestActivity
            {

            };
        }
    }
}
