/*
 * Flat profile of one user: organisation fields, identity, role flags, holiday counters, approver
 * details and a list of PersonaDto entries. It has no logic, so every value comes from whoever
 * fills it.
 */
namespace Gardaria.Employee.Staff.Holidays.Entities.Response
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;

    public class ResponseHolidaysUserInfoDto
    {
        public string UserId { get; set; }

        public string Area { get; set; }

        public string Departamento { get; set; }

        public string NumeroEmpleado { get; set; }

        public string EmployeeJob { get; set; }

        /// <summary>
        /// NuevoConvenio is a bool and NuevoConvenioSP a separate string; nothing here keeps the
        /// two consistent.
        /// </summary>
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

        /// <summary>
        /// Plain ints, so an unset counter reads 0, the same as a real zero.
        /// </summary>
        public int HolidaysPendingApprove { get; set; }

        public int CurrentYearHolidays { get; set; }

        public int LastYearHolidays { get; set; }

        public string Aprobador { get; set; }

        public string AprobadorName { get; set; }

        public string EmployeeName { get; set; }

        public string EmployeeManagerName { get; set; }

        /// <summary>
        /// Null until assigned, so check it before iterating.
        /// </summary>
        public List<PersonaDto> Personas { get; set; }

        /// <summary>
        /// IsManager and IsAdmin are independent settable flags; no member derives them from Perfil
        /// or Categoria.
        /// </summary>
        public bool IsManager { get; set; }

        public bool IsAdmin { get; set; }
    }
}
