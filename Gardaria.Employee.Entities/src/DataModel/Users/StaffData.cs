/*
 * Holds a staff member's profile: identity and organisation fields, flags for which app areas are
 * enabled, stand-by counters, and lists of people, airports and beneficiaries. UserId adds the
 * domain prefix on read when the stored value lacks it. HasToReloadData tells whether
 * LastUpdateUtc is at least an hour old.
 */
using System;
using System.Collections.Generic;

namespace Gardaria.Employee.Entities.DataModel.Users
{
    public class StaffData
    {
        private string _userId;

        public string UserId
        {
            get
            {
                // Set UserId before reading it, because Contains on a null _userId throws
                // NullReferenceException. The check is case-sensitive, so a lower-case
                // "gardariabcn" still gets the prefix.
                if (!_userId.Contains("GARDARIABCN"))
                {
                    // "%5C" is the URL-encoded backslash, so a bare "jdoe" reads back as
                    // "GARDARIABCN%5Cjdoe"; a value holding the prefix in any form is returned
                    // unchanged.
                    return "GARDARIABCN%5C" + _userId;
                }
                else
                {
                    return _userId;
                }
            }
            // The value is stored as given; the prefix is added only when it is read.
            set => _userId = value;
        }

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
        public int AvailableStandBy { get; set; }
        public int AvailableStandByPositive { get; set; }
        public int AvailableStandByGuest { get; set; }
        public string Aprobador { get; set; }
        public string AprobadorName { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeeManagerName { get; set; }
        public List<PersonasDto> Personas { get; set; }
        public List<AirportModel> AirportsOrigin { get; set; }
        public List<BeneficiaryModel> Beneficiaries { get; set; }
        public SolidaryCollaborationModel SolidaryCollaboration { get; set; }
        public bool IsExpensesEnabled { get; set; }
        public bool IsHolidaysEnabled { get; set; }
        public bool IsUniformidadEnabled { get; set; }
        /// <summary>
        /// News is always reported as enabled; this property has no setter.
        /// </summary>
        public bool IsNewsEnabled => true;
        public bool IsTravelsEnabled { get; set; }
        public bool IsAcuerdosZedEnabled { get; set; }
        public DateTime LastUpdateUtc { get; set; }

        /// <summary>
        /// If LastUpdateUtc is 09:00 and DateTime.Now is 10:00, the result is true; at 09:30 it is
        /// false. An unset value, DateTime.MinValue, always gives true.
        /// </summary>
        public bool HasToReloadData => this.LastUpdateUtc <= DateTime.Now.AddMinutes(-60);
    }
}
