/*
 * Describes a news item for Newtonsoft.Json; each JsonProperty pins the JSON key to the property's
 * own name. Valorations is nullable, so a missing or null value stays null instead of 0.
 */
using Newtonsoft.Json;
using System;

namespace Gardaria.Employee.Api.Entities.Response
{
    public class ResponseGetNews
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

        [JsonProperty("Valorations")]
        public int? Valorations { get; set; }

        [JsonProperty("VideoUrl")]
        public string VideoUrl { get; set; }

        /// <summary>
        /// A plain int rather than an enum, so any number is accepted.
        /// </summary>
        [JsonProperty("Type")]
        public int Type { get; set; }
    }
}
