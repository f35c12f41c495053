/*
 * Handover task data and its mapping to the domain Handover. ToHandoverEntity copies the title,
 * task type, dates, description, metadata, flight number and crew id one to one.
 * ToHandoverEntities applies it over a sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelsaLin.Domain.Handover.Enum;
using WelsaLin.Domain.Handover.ValueObject;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Handover
{
    public class HandoverResponse
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public TaskType TaskType { get; set; }
        public string Description { get; set; }
        public string Metadata { get; set; }
        public string FlightNumber { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public int? CrewId { get; set; }
    }

    public static class HandoverResponseExtensions
    {
        /// <summary>
        /// Id is not copied. The nullable StartDate, EndDate and CrewId pass through unchanged,
        /// with no check that StartDate comes before EndDate.
        /// </summary>
        public static WelsaLin.Domain.Handover.ValueObject.Handover ToHandoverEntity(this HandoverResponse response)
        {
            return new WelsaLin.Domain.Handover.ValueObject.Handover
            {
                Title = response.Title,
                TaskType = response.TaskType,
                StartDate = response.StartDate,
                EndDate = response.EndDate,
                Description = response.Description,
                Metadata = response.Metadata,
                FlightNumber = response.FlightNumber,
                CrewId = response.CrewId
            };
        }

        public static IEnumerable<WelsaLin.Domain.Handover.ValueObject.Handover> ToHandoverEntities(this IEnumerable<HandoverResponse> response)
        {
            // Lazy Select: each enumeration builds new Handover objects. A null sequence throws
            // ArgumentNullException here rather than returning null as the flight mappers do.
            return response.Select(ToHandoverEntity);
        }
    }
}
