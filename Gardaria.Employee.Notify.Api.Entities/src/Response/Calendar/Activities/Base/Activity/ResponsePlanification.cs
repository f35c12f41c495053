/*
 * Represents one time slot of a calendar activity as read from JSON with lower-case property
 * names, and copies it into the domain Planification.
 * ResponseActivityExtensions.FillCommonInformation calls ToEntities for an activity's list and
 * materializes it. It then sets each item's Color, which this mapping leaves unset.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using WelsaLin.Domain.Calendar.ValueObject.Base;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities.Base.Activity
{
    public class ResponsePlanification
    {
        [JsonProperty("begin")]
        public DateTime Begin { get; set; }
        [JsonProperty("end")]
        public DateTime End { get; set; }
        [JsonProperty("title")]
        public string Title { get; set; }
        [JsonProperty("order")]
        public int Order { get; set; }
        [JsonProperty("offSet")]
        public TimeSpan OffSet { get; set; }
    }

    public static class ResponsePlanificationExtensions
    {
        #region Methods
        /// <summary>
        /// This is a lazy Select, so mapping runs on each enumeration. Select throws on a null
        /// sequence, which is why the caller applies ?. before calling it.
        /// </summary>
        public static IEnumerable<Planification> ToEntities(this IEnumerable<ResponsePlanification> context)
        {
            return context.Select(x => x.ToEntity());
        }

        public static Planification ToEntity(this ResponsePlanification context)
        {
            return new Planification
            {
                Begin = context.Begin,
                End = context.End,
                Order = context.Order,
                Title = context.Title,
                OffSet = context.OffSet
            };
        }
        #endregion
    }
}
