/*
 * Full expense record: header values, current and impersonated user, Ceco and Base models with
 * their descriptions, approver and employee details, lines, IncOperativa entries and attachments,
 * with most nested types taken from the shared Entities and DataModel namespaces.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Entities.Models;
using Gardaria.Employee.Entities.DataModel.Users;

namespace Gardaria.Employee.Staff.Expenses.Api.Entities.Request
{
    public class SaveExpenseLinesInformationRequest
    {
        #region Request Info
        public Guid? Id { get; set; }

        /// <summary>
        /// Nullable, so a record without a status is distinguishable from any ExpenseStatus value.
        /// </summary>
        public ExpenseStatus? Estado { get; set; }

        public string EstadoDes { get; set; }

        public string Numero { get; set; }

        public DateTime? Fecha { get; set; }

        public string CurrentUser { get; set; }

        public PersonasDto ImpersonateUser { get; set; }

        public CecoModel Ceco { get; set; }

        public string CecoDes { get; set; }

        public BaseModel Base { get; set; }

        public string Comentario { get; set; }

        public string ComentarioRechazo { get; set; }

        public decimal? Importe { get; set; }

        /// <summary>
        /// Nullable bool: null leaves the approval right unstated, distinct from false.
        /// </summary>
        public bool? UserCanApprove { get; set; }

        public string Aprobador { get; set; }

        public string AprobadorName { get; set; }

        public string EmployeeName { get; set; }

        public string EmployeeManager { get; set; }

        public string EmployeeManagerName { get; set; }

        public string CentroCosteDesc { get; set; }

        public string EmployeeCIF { get; set; }

        public UserDto User { get; set; }

        public List<NotaGastoLineasDto> LineasGasto { get; set; }

        public List<NotaGastoIncOperativaModel> IncOperativa { get; set; }

        public List<AdjuntoModel> Adjuntos { get; set; }

        /// <summary>
        /// JsonIgnore keeps FilesInfo out of Newtonsoft JSON in both directions, unlike Adjuntos,
        /// so it is only filled in code.
        /// </summary>
        [JsonIgnore]
        public List<AdjuntoModel> FilesInfo { get; set; }
        #endregion
    }
}
