/*
 * Expense header with status, Fecha, Importe, approver and employee names, the chosen ExpenseType,
 * its lines, attachments and comments. The default constructor gives a new expense Pending status,
 * empty strings, a zero Importe and empty IncOperativa and Adjuntos lists. ExpenseLines, Comments,
 * ExpenseType, Base and Ceco start null. The copy constructor builds new lists and new user
 * objects, so changing the copy's lists or user data leaves the source alone, while ExpenseType
 * stays shared.
 */
namespace Gardaria.Employee.Staff.Entities.DataModel
{
    using System;
    using System.Collections.Generic;

    using Gardaria.Employee.Staff.Entities.Enums;
    using Gardaria.Employee.Staff.Entities.Models;
    using Gardaria.Employee.Entities.DataModel.Users;

    public class Expense
    {
        #region Public Constructors

        public Expense()
        {
            ExpenseId = null;
            Estado = ExpenseStatus.Pending;
            EstadoDes = "";
            Numero = "";
            Fecha = null;
            CurrentUser = "";
            // decimalDefault is 0, so Importe starts at 0 rather than null even though the
            // property is nullable.
            decimal decimalDefault = default(decimal);
            
            Importe = decimalDefault;
            UserCanApprove = false;
            Aprobador = "";
            AprobadorName = "";
            EmployeeName = "";
            EmployeeManager = "";
            EmployeeManagerName = "";
            EmployeeCIF = "";

            IncOperativa = new List<NotaGastoIncOperativaModel>();

            Adjuntos = new List<AdjuntoModel>();

            ImpersonateUser = null;
            User = null;
            UserInfo = null;
        }
        /// <summary>
        /// otherExpense and its IncOperativa and Adjuntos lists must be non-null, since
        /// List&lt;T&gt;'s copy constructor throws on a null source.
        /// </summary>
        public Expense(Expense otherExpense)
        {
            // Base, Ceco, ExpenseLines and Comments are not copied, so they are null on the new
            // instance.
            ExpenseId = otherExpense.ExpenseId;
            this.Estado = otherExpense.Estado;
            this.EstadoDes = otherExpense.EstadoDes;
            this.Numero = otherExpense.Numero;
            this.Fecha = otherExpense.Fecha;
            this.CurrentUser = otherExpense.CurrentUser;
            this.Importe = otherExpense.Importe;
            this.UserCanApprove = otherExpense.UserCanApprove;
            // ExpenseType is copied by reference, so editing its fields through the copy also
            // changes the source.
            this.ExpenseType = otherExpense.ExpenseType;
            this.Aprobador = otherExpense.Aprobador;
            this.AprobadorName = otherExpense.AprobadorName;
            this.EmployeeName = otherExpense.EmployeeName;
            this.EmployeeManager = otherExpense.EmployeeManager;
            this.EmployeeManagerName = otherExpense.EmployeeManagerName;
            this.EmployeeCIF = otherExpense.EmployeeCIF;
            this.Comentario = otherExpense.Comentario;
            this.ComentarioRechazo = otherExpense.ComentarioRechazo;

            // The new list holds the same items: adding or removing on the copy is independent,
            // but the NotaGastoIncOperativaModel objects themselves are shared.
            this.IncOperativa = new List<NotaGastoIncOperativaModel>(otherExpense.IncOperativa);

            this.Adjuntos = new List<AdjuntoModel>(otherExpense.Adjuntos);

            // Each user object is null-checked, so a missing one stays null; otherwise each gets
            // its own instance through its copy constructor.
            this.ImpersonateUser = otherExpense.ImpersonateUser != null ? new PersonasDto(otherExpense.ImpersonateUser) : null;
            this.User = otherExpense.User != null ? new UserDto(otherExpense.User) : null;
            // UserInfoModel's copy constructor shares its CollectiveExpenses and Personas
            // sequences, so those stay common to both expenses.
            this.UserInfo = otherExpense.UserInfo != null ? new UserInfoModel(otherExpense.UserInfo) : null;
        }

        #endregion Public Constructors

        #region Public Properties

        public Guid? ExpenseId {get;set;}
        public DateTime? Fecha { get; set; }

        public ExpenseTypeModel ExpenseType { get; set; }
        public ExpenseStatus? Estado { get; set; }

        public string EstadoDes { get; set; }

        public string Numero { get; set; }

        [Obsolete("Use UserInfo instead.")]
        public string CurrentUser { get; set; }

        public BaseModel Base { get; set; }

        [Obsolete("Use ExpenseType instead.")]
        public CecoModel Ceco { get; set; }

        public string Comentario { get; set; }

        public string ComentarioRechazo { get; set; }

        public decimal? Importe { get; set; }

        public bool? UserCanApprove { get; set; }

        [Obsolete("Use UserInfo instead.")]
        public UserDto User{ get; set; }

        public UserInfoModel UserInfo { get; set; }

        public PersonasDto ImpersonateUser { get; set; }

        public string Aprobador { get; set; }

        public string AprobadorName { get; set; }

        public string EmployeeName { get; set; }

        public string EmployeeManager { get; set; }

        public string EmployeeManagerName { get; set; }

        public string EmployeeCIF { get; set; }

        public List<ExpenseLine> ExpenseLines { get; set; }

        public List<NotaGastoIncOperativaModel> IncOperativa { get; set; }

        public List<AdjuntoModel> Adjuntos { get; set; }

        public List<ExpenseComment> Comments { get; set; }

        #endregion Public Properties
    }
}
