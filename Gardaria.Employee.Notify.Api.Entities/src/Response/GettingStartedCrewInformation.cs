using System.Collections.Generic;
using Newtonsoft.Json;

namespace Gardaria.Employee.Notify.Api.Entities.Response
{
    /// <summary>
    /// One crew member inside the JSON text of ResponseCrewDetailDto.CrewsInformationDetail. Photo
    /// arrives as Base64 text and is read into bytes.
    /// </summary>
    public class GettingStartedCrewInformation
    {
        public long CrewId { get; set; }
        public string Base { get; set; }
        public string Rank { get; set; }
        public string Email { get; set; }
        public string InternalPhone { get; set; }
        public string PublicPhone { get; set; }
        public byte[] Photo { get; set; }

        /// <summary>
        /// Reads the JSON array of crew members. Null or empty text gives an empty list; text that
        /// is not a JSON array throws.
        /// </summary>
        public static List<GettingStartedCrewInformation> FromJsonCrewInformation(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return new List<GettingStartedCrewInformation>();
            }

            return JsonConvert.DeserializeObject<List<GettingStartedCrewInformation>>(json);
        }
    }
}
