/*
 * Extends WorkflowsConstants with a nested Staff class of string constants for staff workflows.
 */
using Gardaria.Employee.Entities.Models;

namespace Gardaria.Employee.Staff.Entities.Models
{
    public class StaffWorkflowsConstants : WorkflowsConstants
    {
        #region Public Constructors

        public StaffWorkflowsConstants()
        {
        }

        #endregion Public Constructors

        #region Public Classes

        public static class Staff
        {
            #region Public Fields

            /// <summary>
            /// Several constants share a value. StandbyMove and the three Holidays constants are
            /// equal, as are ExpenseCreation and ExpenseApprove. A string comparison cannot tell
            /// them apart, and two of them cannot be case labels in one switch.
            /// </summary>
            public const string StandbyMove = "Move";
            public const string StandbyPurchase = "Travels";
            public const string ExpenseCreation = "-";
            public const string ExpenseApprove = "-";
            public const string HolidaysCreation = "Move";
            public const string HolidaysApprove = "Move";
            public const string HolidaysDeny = "Move";

            #endregion Public Fields
        }

        #endregion Public Classes
    }


}
