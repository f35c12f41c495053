/*
 * Holiday request stored through BaseEntity: the employee and on whose behalf it was made, the
 * manager and approving manager with names, area and department, the date range, business day
 * counts, status, comments from both sides, and flags for what the current user may do with it.
 */
using System;
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Entities.DataModel.Base;
using Gardaria.Employee.Staff.Entities.Enums;

namespace Gardaria.Employee.Staff.Entities.DataModel.Holidays
{
    public class Holiday : BaseEntity
	{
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
		/// Nullable, so a request can exist before its business days are counted.
		/// </summary>
		public int? BussinesDays { get; set; }
		public HolidaysStatus Status { get; set; }
		public string Comments { get; set; }
        public string ManagerComments { get; set; }
		public string ApproverManager { get; set; }
		public string ApproverManagerName { get; set; }
		public bool UserCanApprove { get; set; }
		public bool UserCanView { get; set; }
		public int? CurrentYearBusinessDays { get; set; }
		public int? LastYearBusinessDays { get; set; }
        /// <summary>
        /// SQLite-Net Extensions serializes CalendarEvent into CalendarEventBlobbed; that text
        /// column is what gets stored, and the name in the attribute must match the property below.
        /// </summary>
        [TextBlob("CalendarEventBlobbed")]
        public CalendarEvent CalendarEvent { get; set; }
        public string CalendarEventBlobbed { get; set; }
	}
}
