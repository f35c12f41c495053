/*
 * Holds a Nombre and Usuario pair. The copy constructor takes both strings from another instance,
 * so the copy can be changed without touching the source.
 */
namespace Gardaria.Employee.Entities.DataModel.Users
{
    public class PersonasDto
    {
        #region Public Constructors

        public PersonasDto()
        {
        }

        /// <summary>
        /// personasDto must not be null, because both of its properties are read straight away.
        /// </summary>
        public PersonasDto(PersonasDto personasDto)
        {
            Nombre = personasDto.Nombre;
            Usuario = personasDto.Usuario;
        }

        #endregion Public Constructors

        #region Public Properties

        public string Nombre { get; set; }

        public string Usuario { get; set; }

        #endregion Public Properties

    }
}
