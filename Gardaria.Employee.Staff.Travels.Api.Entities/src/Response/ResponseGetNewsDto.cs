/*
 * Describes a news item with an id, creation date, title, image, body, optional valuation count,
 * video URL and numeric type.
 */
using Newtonsoft.Json;
using System;

namespace Gardaria.Employee.Staff.Travels.Api.Entities.Response
{
    public class ResponseGetNewsDto
    {
        [JsonProperty("Id")]
        public long Id { get; set; }

        [JsonProperty("CreatedDate")]
        public DateTime CreatedDate { get; set; }

        [JsonProperty("Title")]
        public string Title { get; set; }

        [JsonProperty("Image")]
        public string Image { get; set; }

        [JsonProperty("Body")]
        public string Body { get; set; }

        /// <summary>
        /// Nullable, so a missing count is kept apart from zero.
        /// </summary>
        [JsonProperty("Valorations")]
        public int? Valorations { get; set; }

        [JsonProperty("VideoUrl")]
        public string VideoUrl { get; set; }

        /// <summary>
        /// A raw long rather than an enum, so its values are set by the producer.
        /// </summary>
        [JsonProperty("Type")]
        public long Type { get; set; }
    }
}
