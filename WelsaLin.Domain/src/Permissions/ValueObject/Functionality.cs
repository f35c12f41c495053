using System;
using Newtonsoft.Json;
using SQLiteNetExtensions.Attributes;
using WelsaLin.Domain.Base;
using Gardaria.Employee.Entities.Models;

namespace WelsaLin.Domain.Permissions.ValueObject
{
    /// <summary>
    /// A functionality the crew member may use (a procedure, a view or an external app), as granted
    /// by the permissions service and cached locally with an expiry.
    /// </summary>
    public class Functionality : BaseEntity
    {
        public string Code { get; set; }

        public bool IsActive { get; set; }

        public KnownFunctionalityType FunctionalityType { get; set; }

        public int Order { get; set; }

        [TextBlob(nameof(ProcedureTypeBlobbed))]
        public ProcedureType ProcedureType { get; set; }

        public string ProcedureTypeBlobbed { get; set; }

        [TextBlob(nameof(ExternalApplicationDataBlobbed))]
        public ExternalApplicationData ExternalApplicationData { get; set; }

        public string ExternalApplicationDataBlobbed { get; set; }

        [JsonIgnore]
        public int MinutesToExpireData => AppConfiguration.Instance.IsPro ? 24 * 60 : 5;

        [JsonIgnore]
        public bool IsExpired => LastUpdateUtc.AddMinutes(MinutesToExpireData) < DateTime.UtcNow;
    }
}
