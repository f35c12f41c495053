/*
 * Profile of one user: organisation, employee and contact fields, manager details and country,
 * plus the CollectiveExpenseTypeDto entries, impersonation pairs and expense reasons that come
 * with it. Personas holds Response.OnBehalfDto, since that class sits in this namespace.
 */
using System.Collections.Generic;

namespace Gardaria.Employee.Staff.Expenses.Api.Entities.Response
{
    public class UserInfoDto
    {
        public string UserId { get; set; }

        public string Division { get; set; }

        public string Area { get; set; }

        public string Departamento { get; set; }

        public string NumeroEmpleado { get; set; }

        public string EmployeeJob { get; set; }

        public string Manager { get; set; }

        public string NIF { get; set; }

        public string Nombre { get; set; }

        public string Apellidos { get; set; }

        public string Perfil { get; set; }

        public string Categoria { get; set; }

        public string Email { get; set; }

        public string UserName { get; set; }

        public string CheckName { get; set; }

        /// <summary>
        /// IEnumerable, so it may be lazy and re-run on each enumeration; materialize it before
        /// enumerating twice.
        /// </summary>
        public IEnumerable<CollectiveExpenseTypeDto> CollectiveExpenses { get; set; }

        public IEnumerable<OnBehalfDto> Personas { get; set; }

        public List<ExpenseReasonDto> ExpenseReasons { get; set; }

        public bool IsPiloto { get; set; }

        public bool IsTCP { get; set; }

        public string EmployeeManagerName { get; set; }

        public string ManagerEmail { get; set; }

        public string Country { get; set; }
    }
}
