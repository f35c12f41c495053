/*
 * Plain data shape for one holiday request: who asked and on whose behalf, its manager and
 * approver, area, dates, day counts, status and comments. Two subclasses reuse it unchanged.
 */
namespace Gardaria.Employee.Staff.Holidays.Entities.Base
{
	using System;

	public class BaseHoliday
    {
		public Guid Id { get; set; }

		public string Number { get; set; }

		public string User { get; set; }

		public string Employee { get; set; }
		
		public string EmployeeName { get; set; }
		
		public string OnBehalfOf { get; set; }
		
		public string Manager { get; set; }
		
		public string ManagerName { get; set; }

		public string Area { get; set; }

		public string Department { get; set; }

		public DateTime Created { get; set; }

		public DateTime InitialDate { get; set; }

		public DateTime EndDate { get; set; }

		/// <summary>
		/// Nullable, so a day count can stay unset, and null is distinct from zero. The property
		/// name keeps this spelling.
		/// </summary>
		public int? BussinesDays { get; set; }

		public int Status { get; set; }
		
		public string Comments { get; set; }
		
		public string ManagerComments { get; set; }

		public string ApproverManager { get; set; }
		
		public string ApproverManagerName { get; set; }

		/// <summary>
		/// UserCanApprove and UserCanView are plain settable flags. Nothing here derives them from
		/// User, Manager or ApproverManager.
		/// </summary>
		public bool UserCanApprove { get; set; }

		public bool UserCanView { get; set; }

		public int? CurrentYearBusinessDays { get; set; }

		public int? LastYearBusinessDays { get; set; }
		
		public string OperationsDeputy { get; set; }
	}
}
