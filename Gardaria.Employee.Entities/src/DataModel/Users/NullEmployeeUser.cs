/*
 * Null-object EmployeeUser that only this assembly can create. It clears Topics, CrewData and
 * StaffData, sets LastSyncUtcDateTime to DateTime.MinValue, and reports IsNull true and IsCrew
 * false.
 */
using System;


namespace Gardaria.Employee.Entities.DataModel.Users
{
    /// <summary>
    /// User NULL 
    /// </summary>
    public class NullEmployeeUser : EmployeeUser
    {

        #region Constructors
        /// <summary>
        /// Instancia de usuario nulo de EmployeeUser
        /// </summary>
        internal NullEmployeeUser()
        {
            this.Topics = null;
            this.CrewData = null;
            this.StaffData = null;
            this.LastSyncUtcDateTime = new DateTime();
        }
        #endregion
        #region Public Methods
        public override bool IsCrew => false;
        public override bool IsNull => true;
        #endregion
    }
}
