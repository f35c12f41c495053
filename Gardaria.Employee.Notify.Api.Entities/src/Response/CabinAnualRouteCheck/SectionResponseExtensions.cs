/*
 * Maps section responses to domain Section objects, recursing through nested sub-sections by way
 * of the two ToEntity overloads.
 */
using System.Collections.Generic;
using System.Linq;
using WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject;

namespace Gardaria.Employee.Notify.Api.Entities.Response.CabinAnualRouteCheck
{
    public static class SectionResponseExtensions
    {
        /// <summary>
        /// Null SubSections or Questions become empty sequences, so the resulting collections are
        /// never null.
        /// </summary>
        public static Section ToEntity(this SectionResponse context) => new Section
        {
            Code = context.Code,
            Title = context.Title,
            DisplayOrder = context.DisplayOrder,
            SubSections = context.SubSections?.ToEntity() ?? Enumerable.Empty<Section>(),
            Questions = context.Questions?.ToEntity() ?? Enumerable.Empty<Question>()
        };

        /// <summary>
        /// ToList runs the mapping at once, so later changes to the source do not affect the
        /// result. A null sequence makes Select throw ArgumentNullException.
        /// </summary>
        public static IEnumerable<Section> ToEntity(this IEnumerable<SectionResponse> context) => context.Select(ToEntity)
                                                                                                          .ToList();
    }
}
