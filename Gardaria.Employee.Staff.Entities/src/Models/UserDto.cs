namespace Gardaria.Employee.Staff.Entities.Models
{
    using System;
    using System.Collections.Generic;
    using Gardaria.Employee.Entities.DataModel.Users;

    public class UserDto
    {
        #region Public Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="UserDto" /> class.
        /// </summary>
        public UserDto()
        {
            // Every string starts empty and every list empty, so a new instance can be read
            // without null checks.
            UserId = string.Empty;
            Area = string.Empty;
            Departamento = string.Empty;
            NumeroEmpleado = string.Empty;
            EmployeeJob = string.Empty;
            NuevoConvenio = false;
            NuevoConvenioSP = string.Empty;
            Manager = string.Empty;
            NIF = string.Empty;
            Nombre = string.Empty;
            Apellidos = string.Empty;
            Perfil = string.Empty;
            Categoria = string.Empty;
            Email = string.Empty;
            UserName = string.Empty;
            Personas = new List<PersonasDto>();
            // Fecha records local time at creation; the copy constructor keeps the source date
            // instead.
            Fecha = DateTime.Now;
            IsPiloto = false;
            IsTCP = false;
            // These lists are created empty rather than left null, and the copy constructor
            // depends on that when it copies them.
            Bases = new List<BaseModel>();
            OperativaCatering = new List<NotaGastoOperativaCateringDto>();
            Aprobador = string.Empty;
            AprobadorName = string.Empty;
            EmployeeName = string.Empty;
            EmployeeManagerName = string.Empty;
        }

        ///// <summary>
        ///// Initializes a new instance of the <see cref="UserDto"/> class.
        ///// </summary>
        public UserDto(UserDto userDto)
        {
            UserId = userDto.UserId;
            Area = userDto.Area;
            Departamento = userDto.Departamento;
            NumeroEmpleado = userDto.NumeroEmpleado;
            EmployeeJob = userDto.EmployeeJob;
            NuevoConvenio = userDto.NuevoConvenio;
            NuevoConvenioSP = userDto.NuevoConvenioSP;
            Manager = userDto.Manager;
            NIF = userDto.NIF;
            Nombre = userDto.Nombre;
            Apellidos = userDto.Apellidos;
            Perfil = userDto.Perfil;
            Categoria = userDto.Categoria;
            Email = userDto.Email;
            UserName = userDto.UserName;
            // Copies each list so adding to or removing from the copy leaves the source unchanged,
            // though the items are shared. The constructor throws if any source list is null.
            Personas = new List<PersonasDto>(userDto.Personas);
            Fecha = userDto.Fecha;
            IsPiloto = userDto.IsPiloto;
            IsTCP = userDto.IsTCP;
            Bases = new List<BaseModel>(userDto.Bases);
            OperativaCatering = new List<NotaGastoOperativaCateringDto>(userDto.OperativaCatering);
            Aprobador = userDto.Aprobador;
            AprobadorName = userDto.AprobadorName;
            EmployeeName = userDto.EmployeeName;
            EmployeeManagerName = userDto.EmployeeManagerName;
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        ///     Gets or sets the user identifier.
        /// </summary>
        /// <value>
        ///     The user identifier.
        /// </value>
        public string UserId { get; set; }

        /// <summary>
        ///     Gets or sets the area.
        /// </summary>
        /// <value>
        ///     The area.
        /// </value>
        public string Area { get; set; }

        /// <summary>
        ///     Gets or sets the departamento.
        /// </summary>
        /// <value>
        ///     The departamento.
        /// </value>
        public string Departamento { get; set; }

        /// <summary>
        ///     Gets or sets the numero empleado.
        /// </summary>
        /// <value>
        ///     The numero empleado.
        /// </value>
        public string NumeroEmpleado { get; set; }

        /// <summary>
        ///     Gets or sets the employee job.
        /// </summary>
        /// <value>
        ///     The employee job.
        /// </value>
        public string EmployeeJob { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether [nuevo convenio].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [nuevo convenio]; otherwise, <c>false</c>.
        /// </value>
        public bool NuevoConvenio { get; set; }

        /// <summary>
        ///     Gets or sets the nuevo convenio sp.
        /// </summary>
        /// <value>
        ///     The nuevo convenio sp.
        /// </value>
        public string NuevoConvenioSP { get; set; }

        /// <summary>
        ///     Gets or sets the manager.
        /// </summary>
        /// <value>
        ///     The manager.
        /// </value>
        public string Manager { get; set; }

        /// <summary>
        ///     Gets or sets the nif.
        /// </summary>
        /// <value>
        ///     The nif.
        /// </value>
        public string NIF { get; set; }

        /// <summary>
        ///     Gets or sets the nombre.
        /// </summary>
        /// <value>
        ///     The nombre.
        /// </value>
        public string Nombre { get; set; }

        /// <summary>
        ///     Gets or sets the apellidos.
        /// </summary>
        /// <value>
        ///     The apellidos.
        /// </value>
        public string Apellidos { get; set; }

        /// <summary>
        ///     Gets or sets the perfil.
        /// </summary>
        /// <value>
        ///     The perfil.
        /// </value>
        public string Perfil { get; set; }

        /// <summary>
        ///     Gets or sets the categoria.
        /// </summary>
        /// <value>
        ///     The categoria.
        /// </value>
        public string Categoria { get; set; }

        /// <summary>
        ///     Gets or sets the email.
        /// </summary>
        /// <value>
        ///     The email.
        /// </value>
        public string Email { get; set; }

        /// <summary>
        ///     Gets or sets the name of the user.
        /// </summary>
        /// <value>
        ///     The name of the user.
        /// </value>
        public string UserName { get; set; }

        /// <summary>
        ///     Gets or sets the personas.
        /// </summary>
        /// <value>
        ///     The personas.
        /// </value>
        public IEnumerable<PersonasDto> Personas { get; set; }

        /// <summary>
        ///     Gets or sets the fecha.
        /// </summary>
        /// <value>
        ///     The fecha.
        /// </value>
        public DateTime Fecha { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether this instance is piloto.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is piloto; otherwise, <c>false</c>.
        /// </value>
        public Boolean IsPiloto { get; set; }

        /// <summary>
        /// Set alongside IsPiloto from the same profile; both flags default to false.
        /// </summary>
        public Boolean IsTCP { get; set; }

        /// <summary>
        ///     Gets or sets the bases.
        /// </summary>
        /// <value>
        ///     The bases.
        /// </value>
        public IEnumerable<BaseModel> Bases { get; set; }

        /// <summary>
        /// Gets or sets the operativa catering.
        /// </summary>
        /// <value>
        /// The operativa catering.
        /// </value>
        public IEnumerable<NotaGastoOperativaCateringDto> OperativaCatering { get; set; }

        /// <summary>
        /// Gets or sets the aprobador.
        /// </summary>
        /// <value>
        /// The aprobador.
        /// </value>
        public string Aprobador { get; set; }

        /// <summary>
        /// Gets or sets the name of the aprobador.
        /// </summary>
        /// <value>
        /// The name of the aprobador.
        /// </value>
        public string AprobadorName { get; set; }

        /// <summary>
        /// Gets or sets the name of the employee.
        /// </summary>
        /// <value>
        /// The name of the employee.
        /// </value>
        public string EmployeeName { get; set; }

        /// <summary>
        /// Gets or sets the name of the employee manager.
        /// </summary>
        /// <value>
        /// The name of the employee manager.
        /// </value>
        public string EmployeeManagerName { get; set; }
        #endregion  Public Properties
    }
}
