/*
 * Parameters for the holiday request dialog: the applicant and whether it is shown, the dates and
 * business days, the comment and its placeholder, and an optional section of request-days info.
 * For operations staff, it also holds a list of deputy backups and a validatable field for the
 * chosen one.
 */
using System;
using System.Collections.Generic;
using Gardaria.Employee.MVVM.Models.Base;
using Gardaria.Employee.Resources;
using Gardaria.Employee.Services;
using Gardaria.Employee.Services.Validation;
using Gardaria.Employee.Staff.Resources;
using Gardaria.Employee.Staff.Services.Models;

namespace Gardaria.Employee.Staff.MVVM.Models.Holidays
{
    public class HolidaysRequestDialogParams : BaseDialogParams, IHolidaysRequestDialogParams
    {
        public string Applicant { get; set; }

        public bool IsApplicantVisibile { get; set; }

        public int? BussinesDays { get; set; }

        public string BussinesDaysText { get; set; }

        public DateTime InitialDate { get; set; }

        public DateTime EndDate { get; set; }

        public string Placeholder { get; set; }

        public string Comments { get; set; }

        public int LastYearsRequestedDays { get; set; }

        public bool InfoHolidaysRequestDaysSectionVisible { get; set; }

        public string InfoHolidaysRequestDaysText { get; set; }

        public bool IsOperations { get; set; }

        public List<string> OperationsDeputiesBackups { get; set; }

        public ValidatableObject<string> OperationsDeputyBackup { get; set; }
    }
}
