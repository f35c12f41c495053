/*
 * Holds a staff user's profile: identity, organisation and approver fields, role flags, standby
 * counters, and lists of related people, airports and beneficiaries typed with
 * Gardaria.Employee.Entities.DataModel.Users models. The file-scoped namespace places it with the
 * other response types.
 */
using System;
using System.Collections.Generic;
using Gardaria.Employee.Entities.DataModel.Users;

namespace Gardaria.Employee.Api.Entities.Response;

public class ResponseUserStaffDataDto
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
    /// <summary>
    /// Non-nullable, so it holds DateTime.MinValue when never set.
    /// </summary>
    public DateTime Fecha { get; set; }
    public bool IsPiloto { get; set; }
    public bool IsTCP { get; set; }
    public bool IsFundador { get; set; }
    public bool HasAccess { get; set; }
    public string MobilePhone { get; set; }
    /// <summary>
    /// Three separate standby counters, plain ints that default to 0.
    /// </summary>
    public int AvailableStandBy { get; set; }
    public int AvailableStandByPositive { get; set; }
    public int AvailableStandByGuest { get; set; }
    public string Aprobador { get; set; }
    public string AprobadorName { get; set; }
    public string EmployeeName { get; set; }
    public string EmployeeManagerName { get; set; }
    /// <summary>
    /// These collections and SolidaryCollaboration stay null, not empty, unless assigned.
    /// </summary>
    public List<PersonasDto> Personas { get; set; }
    public List<AirportModel> AirportsOrigin { get; set; }
    public List<BeneficiaryModel> Beneficiaries { get; set; }
    public SolidaryCollaborationModel SolidaryCollaboration { get; set; }
}
