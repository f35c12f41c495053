/*
 * Carries a staff user's profile as a flat set of properties: identity and contact strings, module
 * flags with the same names as in LocalSettings, stand-by counters, approver names, and nested
 * lists of persons, airports and beneficiaries plus a solidary collaboration model. No logic runs
 * here, and the lists stay null until assigned.
 */
using System;
using System.Collections.Generic;
using Gardaria.Employee.Entities.DataModel.Users;

namespace Gardaria.Employee.Entities.DataModel
{
    public class UserStaff
    {
        public string UserId { get; set; }
        public string Area { get; set; }
        public string Departamento { get; set; }
        public string NumeroEmpleado { get; set; }
        public string EmployeeJob { get; set; }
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
        public DateTime Fecha { get; set; }
        public bool IsPiloto { get; set; }
        public bool IsTCP { get; set; }
        public bool IsFundador { get; set; }
        public bool HasAccess { get; set; }
        public string MobilePhone { get; set; }
        /// <summary>
        /// Three stand-by counters here, where LocalSettings keeps only AvailableStandBy and
        /// AvailableStandByPositive.
        /// </summary>
        public int AvailableStandBy { get; set; }
        public int AvailableStandByPositive { get; set; }
        public int AvailableStandByGuest { get; set; }
        public bool IsExpensesEnabled { get; set; }
        public bool IsHolidaysEnabled { get; set; }
        public bool IsNewsEnabled { get; set; }
        public bool IsTravelsEnabled { get; set; }
        public bool IsAcuerdosZedEnabled { get; set; }
        public string Aprobador { get; set; }
        public string AprobadorName { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeeManagerName { get; set; }
        public List<PersonasDto> Personas { get; set; }
        public List<AirportModel> AirportsOrigin { get; set; }
        public List<BeneficiaryModel> Beneficiaries { get; set; }
        public SolidaryCollaborationModel SolidaryCollaboration { get; set; }
    }
}
