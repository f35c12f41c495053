/*
 * Converts crew records from the calendar into crew models and crew models into Trainee entities;
 * models built from crew details start unselected.
 */
using System.Collections.Generic;
using WelsaLin.Domain.Calendar.ValueObject.Activities.Flight;
using WelsaLin.Domain.Calendar.ValueObject.Base;
using WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject;
using System.Linq;

namespace Gardaria.Employee.Notify.MVVM.Models.CabinAnnualRouteCheckModels
{
    public static class CabinAnnualRouteCheckCrewModelExtensions
    {
        /// <summary>
        /// Each CrewFlightDetail is passed to the CrewDetail overload; the result is lazy, so each
        /// enumeration builds new model instances and any selection made on earlier ones is not
        /// carried over.
        /// </summary>
        public static IEnumerable<CabinAnnualRouteCheckCrewModel> ToCabinAnnualRouteCheckCrewModels(this IEnumerable<CrewFlightDetail> source)
            => source.Select(ToCabinAnnualRouteCheckModel);
        
        public static CabinAnnualRouteCheckCrewModel ToCabinAnnualRouteCheckModel(this CrewDetail source)
            =>
                new CabinAnnualRouteCheckCrewModel
                {
                    Id = {Value = source.CrewId},
                    Check = {Value = source.Name},
                    RankCode = {Value = source.RankCode},
                    IsSelected = false
                };

        public static IEnumerable<Trainee> ToEntities(this IEnumerable<CabinAnnualRouteCheckCrewModel> models) =>
            models.Select(ToEntity);

        public static Trainee ToEntity(this CabinAnnualRouteCheckCrewModel model) =>
            new Trainee
            {
                CrewId = model.Id.Value.Value,
                Name = model.Check.Value,
                Rank = model.RankCode.Value
            };
    }
}
