/*
 * Holds the state of a dialog that asks whether to add an event to the calendar, with up to two
 * reminders. Each reminder is picked as a unit (days or hours) plus a count. Both constructors
 * first build the picker lists. The default one preselects a one-day reminder, while the other
 * copies the event's description and maps its first two reminders onto the picker selections. The
 * second reminder row is shown or hidden through OtherReminderVisible, which CmdAddOtherReminder
 * toggles, and reading Reminders turns the current selections back into CalendarEventReminder
 * objects through GetTimeSpan.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Commands;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.MVVM.Models.Base;
using Gardaria.Employee.Services.IModels;
using Gardaria.Employee.Services.Models;
using Gardaria.Employee.Staff.Resources;
using Xamarin.Forms;

namespace Gardaria.Employee.MVVM.Models
{
    public class AddToCalendarQuestionDialogParams : BaseDialogParams, IAddToCalendarQuestionDialogParams
    {
        public string Description { get; set; }
        /// <summary>
        /// Controls whether the second reminder row is shown, and whether GetReminders includes the
        /// second reminder.
        /// </summary>
        public bool OtherReminderVisible { get; set; }

        /// <summary>
        /// Picker sources filled by SetDefaultsCollections: the units (Days, Hours), and the counts
        /// 1 to 7 plus an empty entry whose Value is null, which means no reminder.
        /// </summary>
        public List<PickerListItem> TimeUnitsCollection { get; set; }
        public List<PickerListItem> ValueTimeUnitsCollection { get; set; }

        /// <summary>
        /// Each reminder is a pair of selections: the unit item's Value is a TimeUnits, and the
        /// count item's Value is an int or null.
        /// </summary>
        public PickerListItem Reminder1_TimeUnitsPickerSelection { get; set; }
        public PickerListItem Reminder1_ValueTimeUnitsPickerSelection { get; set; }
        public PickerListItem Reminder2_TimeUnitsPickerSelection { get; set; }
        public PickerListItem Reminder2_ValueTimeUnitsPickerSelection { get; set; }

        /// <summary>
        /// Rebuilt on every read from the current selections, so it follows the latest picker
        /// state.
        /// </summary>
        public List<CalendarEventReminder> Reminders { get { return GetReminders(); } }

        //COMMANDS
        public IMvxAsyncCommand CmdAddOtherReminder
        {
            // A new command wrapping DoAddOtherReminder is created on every read of this property.
            get { return new MvxAsyncCommand(DoAddOtherReminder); }
        }

        //CONSTRUCTOR
        public AddToCalendarQuestionDialogParams()
        {
            // The collections are built before any selection is set, so the pickers have their
            // items.
            SetDefaultsCollections();

            // Default first reminder: one day before the event.
            Reminder1_TimeUnitsPickerSelection = new PickerListItem { Text = AppResources.Reminder_Days, Value = TimeUnits.Days };
            Reminder1_ValueTimeUnitsPickerSelection = new PickerListItem { Text = 1.ToString(), Value = 1 };
            OtherReminderVisible = false;
        }

        public AddToCalendarQuestionDialogParams(CalendarEvent calendarEvent) 
        {
            SetDefaultsCollections();
                        
            // calendarEvent must not be null here, because Description is read directly;
            // SetReminders then guards its reads with null-conditional checks.
            Description = calendarEvent.Description;
            SetReminders(calendarEvent);

            // The second row starts visible only when SetReminders found a second reminder with a
            // non-zero hour or day part.
            OtherReminderVisible = Reminder2_ValueTimeUnitsPickerSelection?.Value != null;
        }

        //COMMANDS
        private async Task DoAddOtherReminder()
        {
            // Toggles the row and resets the second reminder to Days with the empty count, so it
            // adds nothing to Reminders until a count is picked.
            OtherReminderVisible = !OtherReminderVisible;
            Reminder2_TimeUnitsPickerSelection = new PickerListItem { Text = AppResources.Reminder_Days, Value = TimeUnits.Days };
            Reminder2_ValueTimeUnitsPickerSelection = new PickerListItem { Text = Resources.AppResources.Empty_Label, Value = null };
            // Raises change notification for OtherReminderVisible so the view shows or hides the
            // second row.
            await RaisePropertyChanged("OtherReminderVisible");
        }

        //METHODS
        private void SetDefaultsCollections()
        {
            TimeUnitsCollection = new List<PickerListItem>
            {
                new PickerListItem { Text = AppResources.Reminder_Days, Value = TimeUnits.Days },
                new PickerListItem { Text = AppResources.Reminder_Hours, Value = TimeUnits.Hours }
            };

            List<PickerListItem> valueTimeUnitsCollection = new List<PickerListItem>();
            // i runs from 1 through 7, giving seven count choices.
            for (int i = 1; i < 8; i++)
            {
                valueTimeUnitsCollection.Add(new PickerListItem { Text = i.ToString(), Value = i });
            }
            // Trailing empty choice with a null Value; GetReminders skips any reminder whose count
            // is null.
            valueTimeUnitsCollection.Add(new PickerListItem { Text = Resources.AppResources.Empty_Label, Value = null });

            ValueTimeUnitsCollection = valueTimeUnitsCollection;
        }
        private void SetReminders(CalendarEvent calendarEvent)
        {
            // Hours is the hour component of TimeBefore and is tested before Days, so any non-zero
            // hour part selects Hours. For example, 2 hours gives Hours/2, while exactly 3 days
            // has Hours 0 and gives Days/3. When there is no reminder, or both parts are zero, the
            // selections are left as they were.
            if (calendarEvent?.Reminders?.Count > 0 && calendarEvent.Reminders[0].TimeBefore.Hours > 0)
            {
                Reminder1_TimeUnitsPickerSelection = new PickerListItem { Text = AppResources.Reminder_Hours, Value = TimeUnits.Hours };
                Reminder1_ValueTimeUnitsPickerSelection = new PickerListItem { Text = calendarEvent.Reminders[0].TimeBefore.Hours.ToString(), Value = calendarEvent.Reminders[0].TimeBefore.Hours };
            }
            else if (calendarEvent?.Reminders?.Count > 0 && calendarEvent.Reminders[0].TimeBefore.Days > 0)
            {
                Reminder1_TimeUnitsPickerSelection = new PickerListItem { Text = AppResources.Reminder_Days, Value = TimeUnits.Days };
                Reminder1_ValueTimeUnitsPickerSelection = new PickerListItem { Text = calendarEvent.Reminders[0].TimeBefore.Days.ToString(), Value = calendarEvent.Reminders[0].TimeBefore.Days };
            }

            // Same mapping for the second reminder, applied only when at least two reminders
            // exist.
            if (calendarEvent?.Reminders?.Count > 1 && calendarEvent.Reminders[1].TimeBefore.Hours > 0)
            {
                Reminder2_TimeUnitsPickerSelection = new PickerListItem { Text = AppResources.Reminder_Hours, Value = TimeUnits.Hours };
                Reminder2_ValueTimeUnitsPickerSelection = new PickerListItem { Text = calendarEvent.Reminders[1].TimeBefore.Hours.ToString(), Value = calendarEvent.Reminders[1].TimeBefore.Hours };
            }
            else if (calendarEvent?.Reminders?.Count > 1 && calendarEvent.Reminders[1].TimeBefore.Days > 0)
            {
                Reminder2_TimeUnitsPickerSelection = new PickerListItem { Text = AppResources.Reminder_Days, Value = TimeUnits.Days };
                Reminder2_ValueTimeUnitsPickerSelection = new PickerListItem { Text = calendarEvent.Reminders[1].TimeBefore.Days.ToString(), Value = calendarEvent.Reminders[1].TimeBefore.Days };
            }
        }

        /// <summary>
        /// Parses the count text and scales it by the unit: "3" with Days gives 3 days, and "2"
        /// with Hours gives 2 hours. Text that does not parse gives TimeSpan.Zero rather than
        /// throwing, and any unit other than Hours or Days throws ArgumentException.
        /// </summary>
        private TimeSpan GetTimeSpan(string strValue, TimeUnits units)
        {
            TimeSpan timeSpan;
            double num;
            if (!double.TryParse(strValue, out num))
            {
                return TimeSpan.Zero;
            }

            switch (units)
            {
                case TimeUnits.Hours:
                    timeSpan = TimeSpan.FromHours(num);
                    break;
                case TimeUnits.Days:
                    timeSpan = TimeSpan.FromDays(num);
                    break;
                default:
                    throw new ArgumentException("Unsupported TimeUnits value", "units");
            }

            return timeSpan;
        }

        private List<CalendarEventReminder> GetReminders()
        {
            List<CalendarEventReminder> result = new List<CalendarEventReminder>();

            // A reminder is added only when its count has a value; the unit selection is then cast
            // to TimeUnits, so it must be set whenever a count is.
            if (Reminder1_ValueTimeUnitsPickerSelection?.Value != null)
            {
                result.Add(new CalendarEventReminder
                {
                    Method = CalendarReminderMethod.Default,
                    TimeBefore = GetTimeSpan(Reminder1_ValueTimeUnitsPickerSelection.Value.ToString(), (TimeUnits)Reminder1_TimeUnitsPickerSelection.Value)
                });
            }

            // The second reminder also needs the row to be visible, so hiding the row drops it
            // even while a count is still selected.
            if (Reminder2_ValueTimeUnitsPickerSelection?.Value != null && OtherReminderVisible)
            {
                result.Add(new CalendarEventReminder
                {
                    Method = CalendarReminderMethod.Default,
                    TimeBefore = GetTimeSpan(Reminder2_ValueTimeUnitsPickerSelection.Value.ToString(), (TimeUnits)Reminder2_TimeUnitsPickerSelection.Value)
                });
            }

            return result;
        }       
    }
}
