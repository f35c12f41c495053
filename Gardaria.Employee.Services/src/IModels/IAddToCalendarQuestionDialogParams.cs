/*
 * Declares settable state for a calendar question dialog: a description text, two lists of
 * PickerListItem options, a visibility flag, and a time-unit and value picker selection for each
 * of two reminders.
 */
using System.Collections.Generic;
using Gardaria.Employee.Services.Models;

namespace Gardaria.Employee.Services.IModels
{
    public interface IAddToCalendarQuestionDialogParams
    {
        string Description { get; set; }
        bool OtherReminderVisible { get; set; }
        List<PickerListItem> TimeUnitsCollection { get; set; }
        List<PickerListItem> ValueTimeUnitsCollection { get; set; }
        PickerListItem Reminder1_TimeUnitsPickerSelection { get; set; }
        PickerListItem Reminder1_ValueTimeUnitsPickerSelection { get; set; }
        PickerListItem Reminder2_TimeUnitsPickerSelection { get; set; }
        PickerListItem Reminder2_ValueTimeUnitsPickerSelection { get; set; }
    }
}
