/*
 * Holds endpoint URIs, identifiers and an environment name read from JSON, and exposes one shared
 * instance. Newtonsoft.Json can fill the private setters because each property carries
 * JsonProperty. SetInstance is an instance method that replaces the static Instance, so callers
 * need some object to call it on, and Instance stays null until it runs.
 */
using Newtonsoft.Json;
using Gardaria.Employee.Entities.DataModel.Users;

namespace Gardaria.Employee.Entities.Models
{
    public class AppConfiguration
    {
        [JsonProperty]
        public string NotifyEndPoint { get; private set; }
        [JsonProperty]
        public string StaticContentEndPoint { get; private set; }
        [JsonProperty]
        public string EmployeeEndPoint { get; private set; }
        [JsonProperty]
        public string UniformityEndPoint { get; private set; }
        [JsonProperty]
        public string StaffEndPoint { get; private set; }
        [JsonProperty]
        public string TravelsEndPoint { get; private set; }
        [JsonProperty]
        public string HolidaysEndPoint { get; private set; }
        [JsonProperty]
        public string ExpensesEndPoint { get; private set; }
        [JsonProperty]
        public string NewsEndPoint { get; private set; }
        [JsonProperty]
        public string ZedEndPoint { get; private set; }
        [JsonProperty]
        public string SettingsUri { get; private set; }
        [JsonProperty]
        public string BFFSecretId { get; private set; }
        [JsonProperty]
        public string Enviroment { get; private set; }
        [JsonProperty]
        public string AzureTenant { get; private set; }
        [JsonProperty]
        public string AzureClientId { get; private set; }

        private const string Pro = "PRO";

        public static AppConfiguration Instance { get; private set; }
        /// <summary>
        /// Ordinal, case-sensitive comparison: 'PRO' gives true and 'pro' false; a null Enviroment
        /// throws NullReferenceException.
        /// </summary>
        public bool IsPro => Enviroment.Equals(Pro);
        
        public void SetInstance(AppConfiguration instance)
        {
            Instance = instance;
        }
    }
}
