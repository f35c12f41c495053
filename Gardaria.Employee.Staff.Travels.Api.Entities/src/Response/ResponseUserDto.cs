/*
 * Describes a user profile as JSON: identity, organisation, job, contact details, role flags,
 * standby allowances, approver data, linked people, origin airports, beneficiaries and a solidary
 * collaboration block. Several keys are Spanish, and some property names differ from their keys
 * only in casing, such as Nif for NIF and IsTcp for IsTCP, so the JsonProperty names decide
 * binding rather than the property names. Beneficiary, Persona and SolidaryCollaboration are the
 * nested element types.
 */
using Newtonsoft.Json;
using System;

namespace Gardaria.Employee.Staff.Travels.Api.Entities.Response
{
    public class ResponseUserDto
    {
        [JsonProperty("UserId")]
        public string UserId { get; set; }
        
        [JsonProperty("Area")]
        public string Area { get; set; }
        
        [JsonProperty("Departamento")]
        public string Departamento { get; set; }
        
        [JsonProperty("NumeroEmpleado")]
        public string NumeroEmpleado { get; set; }
        
        [JsonProperty("EmployeeJob")]
        public string EmployeeJob { get; set; }

        /// <summary>
        /// NuevoConvenio is a flag, while NuevoConvenioSp is a separate string bound to
        /// NuevoConvenioSP.
        /// </summary>
        [JsonProperty("NuevoConvenio")]
        public bool NuevoConvenio { get; set; }

        [JsonProperty("NuevoConvenioSP")]
        public string NuevoConvenioSp { get; set; }
        
        [JsonProperty("Manager")]
        public string Manager { get; set; }
        
        [JsonProperty("NIF")]
        public string Nif { get; set; }
        
        [JsonProperty("Nombre")]
        public string Nombre { get; set; }
        
        [JsonProperty("Apellidos")]
        public string Apellidos { get; set; }
        
        [JsonProperty("Perfil")]
        public string Perfil { get; set; }
        
        [JsonProperty("Categoria")]
        public string Categoria { get; set; }
        
        [JsonProperty("Email")]
        public string Email { get; set; }
        
        [JsonProperty("UserName")]
        public string UserName { get; set; }
        
        /// <summary>
        /// A non-nullable DateTime, so an absent Fecha deserializes as DateTime.MinValue.
        /// </summary>
        [JsonProperty("Fecha")]
        public DateTime Fecha { get; set; }
        
        [JsonProperty("IsPiloto")]
        public bool IsPiloto { get; set; }
        
        [JsonProperty("IsTCP")]
        public bool IsTcp { get; set; }

        [JsonProperty("IsFundador")]
        public bool IsFundador { get; set; }

        [JsonProperty("HasAccess")]
        public bool HasAccess { get; set; }

        [JsonProperty("MobilePhone")]
        public string MobilePhone { get; set; }

        /// <summary>
        /// Standby counts are longs here, unlike the int counts in ResponseStandbyInfo.
        /// </summary>
        [JsonProperty("AvailableStandBy")]
        public long AvailableStandBy { get; set; }

        [JsonProperty("AvailableStandByPositive")]
        public long AvailableStandByPositive { get; set; }

        [JsonProperty("AvailableStandByGuest")]
        public long AvailableStandByGuest { get; set; }

        /// <summary>
        /// Aprobador, AprobadorName and EmployeeName are typed object, so Json.NET keeps whatever
        /// JSON arrives, such as a string, null or a nested JSON object.
        /// </summary>
        [JsonProperty("Aprobador")]
        public object Aprobador { get; set; }

        [JsonProperty("AprobadorName")]
        public object AprobadorName { get; set; }

        [JsonProperty("EmployeeName")]
        public object EmployeeName { get; set; }

        /// <summary>
        /// Unlike the three members above it, this name is typed as string.
        /// </summary>
        [JsonProperty("EmployeeManagerName")]
        public string EmployeeManagerName { get; set; }

        /// <summary>
        /// Arrays rather than lists, and absent keys leave them null.
        /// </summary>
        [JsonProperty("Personas")]
        public Persona[] Personas { get; set; }

        [JsonProperty("AirportsOrigin")]
        public ResponseAirportsDto[] AirportsOrigin { get; set; }

        [JsonProperty("Beneficiaries")]
        public Beneficiary[] Beneficiaries { get; set; }

        [JsonProperty("SolidaryCollaboration")]
        public SolidaryCollaboration SolidaryCollaboration { get; set; }
    }

    public class Beneficiary
    {
        [JsonProperty("Name")]
        public string Name { get; set; }

        [JsonProperty("Surname")]
        public string Surname { get; set; }

        [JsonProperty("Document")]
        public string Document { get; set; }

        /// <summary>
        /// Birthday is a DateTime here, whereas Passenger in SaveUpdateRequest keeps it as a
        /// string.
        /// </summary>
        [JsonProperty("Birthday")]
        public DateTime Birthday { get; set; }
    }

    public class Persona
    {
        [JsonProperty("Nombre")]
        public string Nombre { get; set; }

        [JsonProperty("Usuario")]
        public string Usuario { get; set; }
    }

    public class SolidaryCollaboration
    {
        [JsonProperty("Title")]
        public string Title { get; set; }

        [JsonProperty("Resumen")]
        public string Resumen { get; set; }

        [JsonProperty("Detalle")]
        public string Detalle { get; set; }
    }
}
