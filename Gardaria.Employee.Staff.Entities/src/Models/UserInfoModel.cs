/*
 * User profile with identity and organisation strings, manager details, pilot and TCP flags,
 * CollectiveExpenses and the OnBehalfModel entries in Personas. The default constructor leaves
 * every property null or false. The copy constructor copies each property in turn, and Expense's
 * copy constructor uses it.
 */
namespace Gardaria.Employee.Staff.Entities.Models
{
    using System.Collections.Generic;

    public class UserInfoModel
    {
        #region Public Constructors

        /// <summary>
        /// Nothing is set, so all strings and both sequences start null, and code reading Personas
        /// or CollectiveExpenses must handle null.
        /// </summary>
        public UserInfoModel()
        {
        }

        /// <summary>
        /// Strings and bools are copied by value. CollectiveExpenses and Personas are the same
        /// sequences as in userInfo, so a change to a shared list shows in both. userInfo must not
        /// be null. A property added to the class must also be copied here to survive an Expense
        /// copy.
        /// </summary>
        public UserInfoModel(UserInfoModel userInfo)
        {
            UserId = userInfo.UserId;
            Division = userInfo.Division;
            Area = userInfo.Area;
            Departamento = userInfo.Departamento;
            NumeroEmpleado = userInfo.NumeroEmpleado;
            EmployeeJob = userInfo.EmployeeJob;
            Manager = userInfo.Manager;
            NIF = userInfo.NIF;
            Nombre = userInfo.Nombre;
            Apellidos = userInfo.Apellidos;
            Perfil = userInfo.Perfil;
            Categoria = userInfo.Categoria;
            Email = userInfo.Email;
            UserName = userInfo.UserName;
            CheckName = userInfo.CheckName;
            CollectiveExpenses = userInfo.CollectiveExpenses;
            Personas = userInfo.Personas;
            IsPiloto = userInfo.IsPiloto;
            IsTCP = userInfo.IsTCP;
            EmployeeManagerName = userInfo.EmployeeManagerName;
            ManagerEmail = userInfo.ManagerEmail;
            Country = userInfo.Country;
        }

        #endregion Public Constructors

        #region Public Properties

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
        /// Each entry links a collective to an expense type, subtype, account book and approver
        /// type.
        /// </summary>
        public IEnumerable<CollectiveExpenseTypeModel> CollectiveExpenses { get; set; }

        public IEnumerable<OnBehalfModel> Personas { get; set; }

        public bool IsPiloto { get; set; }

        public bool IsTCP { get; set; }

        public string EmployeeManagerName { get; set; }
        public string ManagerEmail { get; set; }
        public string Country { get; set; }

        #endregion Public Properties

    }
}
