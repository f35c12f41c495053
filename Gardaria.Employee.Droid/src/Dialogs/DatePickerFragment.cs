/*
 * Shows an Android date picker dialog inside an MvvmCross dialog fragment. The start date and
 * optional upper and lower bounds are given at construction. The picker opens on the selected date
 * or today's date, and a pick is stored back in DateTimeSelected for callers to read.
 */
using Android.Content;
using Android.OS;
using System;
using MvvmCross.Platforms.Android.Views.Fragments;

namespace Gardaria.Employee.Droid.Dialogs
{
    public class DatePickerFragment : MvxDialogFragment
    {
        public DateTime? DateTimeSelected { get; private set; }
        public DateTime? MaxDateTime { get; private set; }
        public DateTime? MinDateTime { get; private set; }


        public DatePickerFragment(DateTime? dateSelected, DateTime? maxDateTime, DateTime? minDateTime) : base()
        {
            DateTimeSelected = dateSelected;
            MaxDateTime = maxDateTime;
            MinDateTime = minDateTime;
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // With no selected date, each part falls back to the current UTC date.
            var year = DateTimeSelected?.Year ?? DateTime.UtcNow.Year;
            var month = DateTimeSelected?.Month ?? DateTime.UtcNow.Month;
            var day = DateTimeSelected?.Day ?? DateTime.UtcNow.Day;

            // Android months run 0 to 11, so March (3) is passed as 2.
            var datePickerDialog = new Android.App.DatePickerDialog(Activity, OnDateSelected, year, month - 1, day);

            if (MaxDateTime.HasValue)
            {
                // The bound's date part is read as local midnight and given to the picker as Unix
                // milliseconds.
                datePickerDialog.DatePicker.MaxDate = new DateTimeOffset(DateTime.SpecifyKind(MaxDateTime.Value.Date, DateTimeKind.Local)).ToUnixTimeMilliseconds();
            }

            if(MinDateTime.HasValue)
            {
                datePickerDialog.DatePicker.MinDate = new DateTimeOffset(DateTime.SpecifyKind(MinDateTime.Value.Date, DateTimeKind.Local)).ToUnixTimeMilliseconds();
            }

            return datePickerDialog;
        }

        private void OnDateSelected(object s, Android.App.DatePickerDialog.DateSetEventArgs e)
        {
            DateTimeSelected = e.Date;
        }
    }
}
