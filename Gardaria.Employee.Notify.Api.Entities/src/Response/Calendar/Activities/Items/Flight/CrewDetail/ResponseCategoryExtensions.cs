/*
 * Maps crew category responses into domain Category objects by copying the active period, id and
 * description.
 */
using System.Collections.Generic;
using System.Linq;
using WelsaLin.Domain.Calendar.ValueObject.Activities.Flight;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities.Items.Flight.CrewDetail
{
    public static class ResponseCategoryExtensions
    {
        #region Methods

        public static IEnumerable<Category> ToEntities(this IEnumerable<ResponseCategory> context)
        {
            // A null list gives null rather than an empty sequence, so callers must handle null.
            // Otherwise Select maps lazily on each enumeration.
            if (context == null)
            {
                return null;
            }

            return context.Select(x => x.ToEntity());
        }

        public static Category ToEntity(this ResponseCategory context)
        {
            return new Category
            {
                ActiveBegin = context.ActiveBegin,
                ActiveEnd = context.ActiveEnd,
                CategoryId = context.CategoryId,
                Description = context.Description
            };

        }
        #endregion
    }

}
