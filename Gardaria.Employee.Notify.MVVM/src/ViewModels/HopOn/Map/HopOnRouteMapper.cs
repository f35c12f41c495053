/*
 * Converts hop-on routes between the domain type and the bindable HopOnRouteView in both
 * directions. ToEntity turns a single view item into the form the request service takes, while
 * ToModel and ToGroupedModel turn fetched route sequences into the collections the view model
 * binds to. Status is converted by casting between the two HopOnStatus enums, so their underlying
 * numeric values must line up.
 */
using System.Collections.Generic;
using System.Linq;
using MvvmCross.ViewModels;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.ViewModels.HopOn.Views;
using Gardaria.Employee.Notify.Resources;
using WelsaLin.Domain.HopOn.ValueObject;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.HopOn.Map
{
    public static class HopOnRouteMapper
    {
        public static HopOnRoute ToEntity(this HopOnRouteView hopOnRouteView)
        {
            return new HopOnRoute
            {
                UncrewedDutyKey = hopOnRouteView.UncrewedDutyKey,
                RouteName = hopOnRouteView.RouteName,
                StartRouteDate = hopOnRouteView.StartRouteDate,
                EndRouteDate = hopOnRouteView.EndRouteDate,
                PublishedOn = hopOnRouteView.PublishedOn,
                Rank = hopOnRouteView.Rank,
                Status = (HopOnStatus)hopOnRouteView.Status,
            };
        }
        
        /// <summary>
        /// Keeps the input order, so a caller that sorts first gets a sorted collection.
        /// </summary>
        public static MvxObservableCollection<HopOnRouteView> ToModel(this IEnumerable<HopOnRoute> hopOnRoutes) => 
            hopOnRoutes.Select(x => x.ToModel()).ToMvxObservableCollection();
        
        /// <summary>
        /// Per-item overload used by both collection builders through their Select lambdas.
        /// </summary>
        private static HopOnRouteView ToModel(this HopOnRoute hopOnRoute)
        {
            return new HopOnRouteView
            {
                UncrewedDutyKey = hopOnRoute.UncrewedDutyKey,
                RouteName = hopOnRoute.RouteName,
                StartRouteDate = hopOnRoute.StartRouteDate,
                EndRouteDate = hopOnRoute.EndRouteDate,
                PublishedOn = hopOnRoute.PublishedOn,
                Rank = hopOnRoute.Rank,
                Status = (Models.Enums.HopOnStatus)hopOnRoute.Status,
            };
        }

        /// <summary>
        /// Builds at most two groups, active first and inactive second, each headed by a localized
        /// title; a group with no items is left out, so an empty input gives an empty collection.
        /// Items keep their input order within each group. The input is enumerated up to four
        /// times, so it must be a sequence that can be re-read and yields the same items each time.
        /// </summary>
        public static MvxObservableCollection<ObservableGroupCollection<string, HopOnRouteView>> ToGroupedModel(
            this IEnumerable<HopOnRoute> hopOnRoutes)
        {
            var group = new MvxObservableCollection<ObservableGroupCollection<string, HopOnRouteView>>();

            if (hopOnRoutes.Any(request => request.IsActive))
            {
                group.Add(new ObservableGroupCollection<string, HopOnRouteView>(AppResources.HopOn_Active_Request,
                    hopOnRoutes.Where(c => c.IsActive).Select(x => x.ToModel()).ToList()));
            }

            if (hopOnRoutes.Any(additional => !additional.IsActive))
            {
                group.Add(new ObservableGroupCollection<string, HopOnRouteView>(AppResources.HopOn_Inactive_Request,
                    hopOnRoutes.Where(c => !c.IsActive).Select(x => x.ToModel()).ToList()));
            }

            return group.ToMvxObservableCollection();
        }
    }
}
