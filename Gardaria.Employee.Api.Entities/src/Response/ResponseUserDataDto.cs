/*
 * Combines the staff and crew profiles with per-module flags and a topic list; both profiles are
 * independent properties, and every unset flag is false.
 */
using System.Collections.Generic;
using Gardaria.Employee.Api.Entities.Response;

namespace Gardaria.Employee.Api.Entities.Response
{
    public class ResponseUserDataDto
    {
        public ResponseUserStaffDataDto UserStaff { get; set; }
        public ResponseUserCrewDataDto UserCrew { get; set; }
        public bool IsTravelsEnabled { get; set; }
        public bool IsExpensesEnabled { get; set; }
        public bool IsHolidaysEnabled { get; set; }
        public bool IsAcuerdosZedEnabled { get; set; }
        public bool IsNewsEnabled { get; set; }
        public List<string> Topics { get; set; }
    }
}
