/*
 * Maps hop-on route data between API DTOs and the HopOnRoute value object, renaming fields on the
 * way: Pairing to RouteName, ReportTime to StartRouteDate, DutyEnd to EndRouteDate, UpdateDate to
 * PublishedOn and RequiredPosition to Rank.
 */
using Gardaria.Employee.Notify.Api.Entities.Response.Hop;
using WelsaLin.Domain.HopOn.ValueObject;

namespace Gardaria.Employee.Notify.Api.Entities.Extensions
{
    public static class HopOnRouteExtensions
    {
        public static HopOnRoute ToEntity(this HopOnRouteDto context)
        {
            return new HopOnRoute
            {
                UncrewedDutyKey = context.UncrewedDutyKey,
                EndRouteDate = context.DutyEnd,
                PublishedOn = context.UpdateDate,
                Rank = context.RequiredPosition,
                RouteName = context.Pairing,
                StartRouteDate = context.ReportTime,
            };
        }

        /// <summary>
        /// Reads everything from the response's nested Route, which must be non-null.
        /// UncrewedDutyKey is left unset here, and Status is cast directly to HopOnStatus.
        /// </summary>
        public static HopOnRoute ToEntity(this HopOnAssignmentResponse context)
        {
            return new HopOnRoute
            {
                EndRouteDate = context.Route.EndRouteDate,
                PublishedOn = context.Route.PublishedOn,
                Rank = context.Route.Rank,
                RouteName = context.Route.Pairing,
                StartRouteDate = context.Route.ReportTime,
                Status = (HopOnStatus)context.Status,
            };
        }

        /// <summary>
        /// Reverse of the first ToEntity: the same six fields go back, so a DTO to route to DTO
        /// round trip keeps them; Status is not carried.
        /// </summary>
        public static HopOnRouteDto ToDto(this HopOnRoute context)
        {
            return new HopOnRouteDto
            {
                UncrewedDutyKey = context.UncrewedDutyKey,
                DutyEnd = context.EndRouteDate,
                UpdateDate = context.PublishedOn,
                RequiredPosition = context.Rank,
                Pairing = context.RouteName,
                ReportTime = context.StartRouteDate,
            };
        }
    }
}
