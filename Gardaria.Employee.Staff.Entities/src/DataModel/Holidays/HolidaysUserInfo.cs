/*
 * Profile of the user for the holidays feature: organisation data, identity and contact fields,
 * role flags, holiday balances for the current and the last year, the count pending approval, the
 * approver, a list of related people and a photo held as raw bytes.
 */
using System.Collections.Generic;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.Staff.Entities.DataModel.Holidays
{
    public class HolidaysUserInfo
    {
        public string UserId { get; set; }
        public string Area { get; set; }
        public string Departamento { get; set; }
        public string NumeroEmpleado { get; set; }
        public string EmployeeJob { get; set; }
        /// <summary>
        /// Every new instance starts at 5 until a setter or deserializer overwrites it.
        /// </summary>
        public int Confirmed { get; set; } = 5;
        public bool NuevoConvenio { get; set; }
        public string NuevoConvenioSP { get; set; }
        public string Manager { get; set; }
        public string NIF { get; set; }
        public string Nombre { get; set; }
        public string Apellidos { get; set; }
        public string Perfil { get; set; }
        public string Categoria { get; set; }
        public string Email { get; set; }
        public string UserName { get; set; }
        public bool IsPiloto { get; set; }
        public bool IsTCP { get; set; }
        public bool IsFundador { get; set; }
        public bool IsOperations { get; set; }
        public int CurrentYearHolidays { get; set; }
        public int LastYearHolidays { get; set; }
        public int HolidaysPendingApprove { get; set; }
        public string Aprobador { get; set; }
        public string AprobadorName { get; set; }
        public string EmployeeName { get; set; }
		public string EmployeeManagerName { get; set; }
		/// <summary>
		/// Not initialized, so it is null until assigned.
		/// </summary>
		public List<Persona> Personas { get; set; }
        public bool IsManager { get; set; }
        public bool IsAdmin { get; set; }        
        public byte[] Photo { get; set; }
    }

    /// <summary>
    /// Name and user pair held in Personas.
    /// </summary>
    public class Persona
    {
        public string Nombre { get; set; }
        public string Usuario { get; set; }
    }
}
