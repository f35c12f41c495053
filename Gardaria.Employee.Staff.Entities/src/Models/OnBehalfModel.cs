/*
 * Pairs a User with a UserToImpersonate, both strings. UserInfoModel.Personas holds a list of
 * these.
 */
namespace Gardaria.Employee.Staff.Entities.Models
{
    public class OnBehalfModel
    {
        #region Public Properties

        public string UserToImpersonate { get; set; }

        public string User { get; set; }

        #endregion Public Properties
    }
}
