/*
 * Draws a monthly staff calendar as a seven-column grid, pairing each day button with an SVG image
 * layered behind it that marks selection, today, ranges and confirmed holidays. A shared
 * CalendarSelectHelper, set through SelectHelper, holds the picked dates across every registered
 * calendar, so one click can reset or restyle days in other months. Clicks either go through the
 * SelectedDate property-changed callback or call ChangeSelectedDate directly, and the chosen case
 * sets SelectedDayBackground before SetButtonSelected reads it. Most visual updates are queued on
 * the main thread and swallow exceptions, so a failed lookup leaves a button's look unchanged
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using FFImageLoading.Svg.Forms;
using Gardaria.Employee.Forms.Controls.Calendar;
using Gardaria.Employee.Staff.Entities.DataModel.Holidays;
using Gardaria.Employee.Staff.Forms.Controls.Calendar.Helpers;
using Gardaria.Employee.Staff.Holidays.Entities.Response;
using Gardaria.Employee.Staff.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Gardaria.Employee.Staff.Forms.Controls.Calendar
{
    /// <summary>
    /// Calendar subclass whose buttons are all StaffCalendarButton instances; every method here
    /// casts to that type, so any button built elsewhere must also be one.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class StaffCalendar : Gardaria.Employee.Forms.Controls.Calendar.Calendar
    {
        /// <summary>
        /// Images are manifest resources of the assembly that holds AppResources, looked up by a
        /// name ending in ".Images." plus the file name.
        /// </summary>
        protected Assembly ResourcesAssembly => typeof(AppResources).GetTypeInfo().Assembly;

        /// <summary>
        /// File names of the SVG backgrounds; each is matched against the resource names by suffix,
        /// so only the file name is stored here.
        /// </summary>
        public string MiddleBackground { get; } = "gris_calendario.svg";
        public string SameDayBackGround { get; } = "solo-ida.svg";
        /// <summary>
        /// Mutable: ChangeSelectedDate and SetLastButtonsBackground set it, and SetButtonSelected
        /// reads it, so it must be set before each selection call.
        /// </summary>
        public string SelectedDayBackground { get; set; }
        public string TodayBackground { get; } = "Oval_hoy.svg";
        public string DepartureBackground { get; } = "oval_amarillo.svg";
        public string HolidayBackgroundOneDay { get; } = "oval_green.svg";
        public string InitialDateConfirmedHolidayBck { get; } = "initial_date_range.svg";
        public string EndDateConfirmedBack { get; } = "end_date_range.svg";
        public string RangeDateConfirmedBack { get; } = "internal_days_range.svg";

        /// <summary>
        /// Hides the base property so the border of a day picked twice can be styled separately
        /// from single selection.
        /// </summary>
        public new static readonly BindableProperty DoubleSelectedBorderColorProperty = 
            BindableProperty.Create("DoubleSelectedBorderColor", typeof(Color), typeof(StaffCalendar), Color.Transparent, BindingMode.OneWay);

        /// <summary>
        /// Assigning a helper registers this calendar with it, so the helper can reach this
        /// calendar's buttons when resetting or filling ranges.
        /// </summary>
        public static readonly BindableProperty SelectHelperProperty =
            BindableProperty.Create("SelectHelper", typeof(CalendarSelectHelper),
                typeof(StaffCalendar), null, BindingMode.OneWay, null,
                (bindable, oldValue, newValue) =>
                {
                    (bindable as StaffCalendar)?.RegisterCalendarInSelectedHelper();
                });

        /// <summary>
        /// Background counterpart of DoubleSelectedBorderColorProperty, read only for buttons whose
        /// IsDoubleSelected flag is set.
        /// </summary>
        public new static readonly BindableProperty DoubleSelectedBackgroundColorProperty = 
            BindableProperty.Create("DoubleSelectedBackgroundColor", typeof(Color), typeof(StaffCalendar), Color.Transparent, BindingMode.OneWay);

        /// <summary>
        /// Defaults to true, which limits selectable days to today through two months ahead; false
        /// lifts the upper limit to DateTime.MaxValue.
        /// </summary>
        public static readonly BindableProperty MaxDateAvalaibleProperty =
            BindableProperty.Create("MaxDateAvalaible", typeof(bool),
                typeof(StaffCalendar), true, BindingMode.OneWay, null);

        /// <summary>
        /// Two-way binding; any change runs ChangeSelectedDate with its default clicked value of
        /// true, so a bound update runs DateCommand as a click would.
        /// </summary>
        public static readonly BindableProperty SelectedDateProperty =
            BindableProperty.Create("SelectedDate", typeof(DateTime?),
                typeof(StaffCalendar), null, BindingMode.TwoWay, null,
                (bindable, oldValue, newValue) =>
                {
                    (bindable as StaffCalendar)?.ChangeSelectedDate(newValue as DateTime?);
                });

        /// <summary>
        /// Returns the inherited buttons list itself, so callers who change it change the
        /// calendar's own buttons.
        /// </summary>
        public new List<CalendarButton> Buttons => buttons;

        public new Color DoubleSelectedBorderColor
        {
            get => (Color) GetValue(DoubleSelectedBorderColorProperty);
            set => SetValue(DoubleSelectedBorderColorProperty, value);
        }

        public CalendarSelectHelper SelectHelper
        {
            get => (CalendarSelectHelper) GetValue(SelectHelperProperty);
            set => SetValue(SelectHelperProperty, value);
        }

        public new Color DoubleSelectedBackgroundColor
        {
            get => (Color) GetValue(DoubleSelectedBackgroundColorProperty);
            set => SetValue(DoubleSelectedBackgroundColorProperty, value);
        }

        public new bool MaxDateAvalaible
        {
            get => (bool) GetValue(MaxDateAvalaibleProperty);
            set => SetValue(MaxDateAvalaibleProperty, value);
        }

        /// <summary>
        /// The setter drops the time part, so dates that differ only in time compare equal and do
        /// not count as a new selection.
        /// </summary>
        public override DateTime? SelectedDate
        {
            get => (DateTime?) GetValue(SelectedDateProperty);
            set => SetValue(SelectedDateProperty, value?.Date);
        }

        /// <summary>
        /// Recolours only selected buttons; double-selected ones take DoubleSelectedBorderColor
        /// instead of the new value, so the two styles stay distinct.
        /// </summary>
        protected override void ChangeSelectedBorderColor(Color newValue, Color oldValue)
        {
            if (newValue == oldValue)
                return;

            buttons.FindAll(b => b.IsSelected)
                .ForEach(b =>
                {
                    if (!((StaffCalendarButton) b).IsDoubleSelected)
                    {
                        b.BorderColor = newValue;
                        return;
                    }
                    b.BorderColor = DoubleSelectedBorderColor;
                });
        }

        /// <summary>
        /// Same rule as the border method: selected buttons take the new background,
        /// double-selected ones keep DoubleSelectedBackgroundColor.
        /// </summary>
        protected override void ChangeSelectedBackgroundColor(Color newValue, Color oldValue)
        {
            if (newValue == oldValue)
                return;

            buttons.FindAll(b => b.IsSelected)
                .ForEach(b =>
                {
                    if (!((StaffCalendarButton) b).IsDoubleSelected)
                    {
                        b.BackgroundColor = newValue;
                        return;
                    }
                    b.BackgroundColor = DoubleSelectedBackgroundColor;
                });
        }

        /// <summary>
        /// Handler for the end of rendering; reapplies the today marker, since the image layer set
        /// elsewhere can replace it.
        /// </summary>
        protected void StaffCalendar_OnEndRenderCalendar(object sender, EventArgs e)
        {
            ApplyTodayStyle();
        }

        /// <summary>
        /// Rebuilds all day buttons and their images; the grid holds six weeks of seven days
        /// whatever the month's length.
        /// </summary>
        protected override void CreateButtons()
        {
            // Names as they stand: rowFill is a one-unit row for separators, columnFill a
            // star-sized row for days, rowSize a star-sized column.
            var rowFill = new RowDefinition { Height = new GridLength(1, GridUnitType.Absolute) };
            var columnFill = new RowDefinition { Height = new GridLength(1, GridUnitType.Star) };
            var rowSize = new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) };

            buttons.Clear();
            separators.Clear();

            var cultureCalendar = DateTimeFormatInfo.CurrentInfo.Calendar;
            // Rows needed equal the week of the month's last day minus the week of StartDate, plus
            // one; weeks begin on Monday. If the first day falls in week 10 and the last in week
            // 14, that is 14 - 10 + 1 = 5 rows.
            var firstWeek = cultureCalendar.GetWeekOfYear(StartDate, CalendarWeekRule.FirstDay, DayOfWeek.Monday);
            var lastWeek = cultureCalendar.GetWeekOfYear(
                               new DateTime(StartDate.Year, StartDate.Month,
                                   DateTime.DaysInMonth(StartDate.Year, StartDate.Month)), CalendarWeekRule.FirstDay,
                               DayOfWeek.Monday) - firstWeek + 1;

            // The grid background is BorderColor, with zero spacing and padding.
            this.calendar = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = 0,
                BackgroundColor = BorderColor
            };

            calendar.ColumnDefinitions = new ColumnDefinitionCollection
            {
                rowSize,
                rowSize,
                rowSize,
                rowSize,
                rowSize,
                rowSize,
                rowSize
            };

            // Without separators, only the counted weeks get rows; with them, twelve rows
            // alternate a thin separator row and a day row.
            if (!ShowWeekSeparator)
            {
                var rowDefinitions = new RowDefinitionCollection();
                for (var i = 0; i < lastWeek; i++)
                    rowDefinitions.Add(columnFill);
                calendar.RowDefinitions = rowDefinitions;
            }
            else
                calendar.RowDefinitions = new RowDefinitionCollection
                {
                    rowFill,
                    columnFill,
                    rowFill,
                    columnFill,
                    rowFill,
                    columnFill,
                    rowFill,
                    columnFill,
                    rowFill,
                    columnFill,
                    rowFill,
                    columnFill
                };

            // Always six passes, each adding seven buttons, so the list holds 42 buttons.
            for (var j = 0; j < 6; j++)
            {
                if (ShowWeekSeparator)
                {
                    // The separator sits on the even row just above its week and spans all seven
                    // columns.
                    var separator = new BoxView {Color = WeekSeparatorColor};
                    separators.Add(separator);
                    calendar.Children.Add(separator, 0, j * 2);
                    Grid.SetColumnSpan(separator, 7);
                }

                for (var i = 0; i < 7; i++)
                {
                    // The button is appended first and then read back with Last(), so the image
                    // and handlers attach to the button just built.
                    buttons.Add(BuildStaffButton());

                    var staffButtonsImage = new SvgCachedImage();

                    var staffButton = (StaffCalendarButton)buttons.Last();
                    staffButton.CachedImage = staffButtonsImage;

                    // Click handler: for two-date selection it first reapplies blank days to every
                    // registered calendar, and festive days when more than one exist, so an
                    // earlier selection's styling is cleared everywhere.
                    staffButton.Clicked += (sender, e) =>
                    {
                        var clickedDate = (sender as StaffCalendarButton).Date;
                        if (SelectHelper.MaxSelectNumber == 2)
                        {
                            foreach (var selectCalendar in SelectHelper.CalendarList)
                            {
                                SelectHelper.ApplyBlankDays(selectCalendar);

                                if (SelectHelper.FestiveDays.Count > 1)
                                    SelectHelper.ApplyFestiveDaysAndFirstHolidayDayAvailable(selectCalendar);
                            }
                        }
                        
                        // Clicking the already selected date would not change the bindable
                        // property, so its callback would not fire; ChangeSelectedDate is called
                        // directly so the helper sees the second click, for example a same-day
                        // pick.
                        if (SelectedDate != null
                            && clickedDate != null
                            && SelectedDate.Value == clickedDate.Value)
                        {
                            ChangeSelectedDate(clickedDate, true);
                        }
                        else 
                        {
                            SelectedDate = clickedDate;
                        }
                    };

                    // Keeps each cell's height equal to its width times DatesAspectRatio.
                    staffButton.SizeChanged += (sender, args) =>
                        staffButton.HeightRequest = staffButton.Width * DatesAspectRatio;

                    // The image is added before the button in the same cell, so it is drawn behind
                    // the button. With separators, week j goes on row j * 2 + 1.
                    calendar.Children.Add(staffButtonsImage, i,!ShowWeekSeparator ? j : j * 2 + 1);
                    calendar.Children.Add(staffButton, i, !ShowWeekSeparator ? j : j * 2 + 1);
                }
            }
        }

        /// <summary>
        /// Main selection logic; returns false without change for null or out-of-window dates,
        /// otherwise records the date in the helper and returns the button's IsSelected.
        /// </summary>
        protected override bool ChangeSelectedDate(DateTime? date, bool clicked = true)
        {
            if (date == null)
                return false;

            var today = DateTime.Today;
            // The window runs from today to two months ahead, or has no upper limit when
            // MaxDateAvalaible is false.
            var maxDate = MaxDateAvalaible ? DateTime.Today.AddMonths(2).Date : DateTime.MaxValue;

           if (date.Value.Date < today || date.Value.Date > maxDate)
                return false;

            // Once the helper holds its maximum, the next pick starts fresh. With MaxSelectNumber
            // 2: click 10, then 15, then 20 — the third click clears 10 and 15 and makes 20 the
            // new first date.
            if (SelectHelper.SelectedDates.Count >= SelectHelper.MaxSelectNumber)
            {
                SelectHelper.LastButton = null;
                SelectHelper.ResetButtons();
                SelectHelper.SelectedDates.Clear();
            }

            // The helper locates the button for the date; its date is then used to find any
            // special-date styling.
            var button = SelectHelper.FindButtonClicked(this, date);
            var special = SpecialDates?.FirstOrDefault(s => s.Date.Date == button.Date.Value.Date);
            
            // With one date held, a click on an earlier day restarts selection from that day as
            // the first date, for example 10 then 8 leaves only 8.
            if (SelectHelper.SelectedDates.Count == 1 && SelectHelper.SelectedDates[0].Date > date)
            {
                SelectHelper.ResetButtons();
                SelectHelper.SelectedDates.Clear();
                SelectedDayBackground = DepartureBackground;
                SetButtonSelected(button, special);
            }
            else if (SelectHelper.SelectedDates.Count == 1 && SelectHelper.SelectedDates[0].Date == date.Value.Date)
            {
                SelectedDayBackground = null;
                SetButtonDoubleSelected((StaffCalendarButton) button, special);
            }
            else if (SelectHelper.SelectedDates.Count == 1)
            {
                SelectHelper.SetMiddleButtonsBackground((DateTime) date);
                SelectedDayBackground = "seleccionado_vuelta.svg";
                SetButtonSelected(button, special);
            }
            else
            {
                SelectedDayBackground = DepartureBackground;
                SetButtonSelected(button, special);
            }

            // Runs the base DateCommand with the bound SelectedDate, not the date argument.
            if (clicked)
            {
                DateCommand?.Execute(SelectedDate.Value);
            }

            var value = button.IsSelected;

            // The date is added after styling, so the Count checks above see only the earlier
            // picks.
            SelectHelper.SelectedDates.Add(date.Value);

            return value;
        }

        /// <summary>
        /// After the base reset, clears the image, background and double-select flag on the main
        /// thread, and disables buttons outside the selectable window.
        /// </summary>
        protected override void SetButtonNormal(CalendarButton button)
        {
            base.SetButtonNormal(button);
            
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    ((StaffCalendarButton) button).CachedImage.Source = null;
                    button.BackgroundColor = Color.Transparent;
                    ((StaffCalendarButton) button).IsDoubleSelected = false;

                    // Buttons with no date, which includes days outside the month after
                    // DeleteNotThisMonthDates, skip the window check.
                    if (button.Date != null)
                    {
                        var maxDate = MaxDateAvalaible ? DateTime.Today.AddMonths(2).Date : DateTime.MaxValue;
                        if (button.Date < DateTime.Today || button.Date > maxDate)
                        {
                            button.IsEnabled = false;
                            button.TextColor = DatesTextColorOld;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Ignored 
                }
            });
        }

        /// <summary>
        /// Shows the image named by SelectedDayBackground and applies selected fonts and colours;
        /// the resource lookup happens now, and the image and style are set later on the main
        /// thread.
        /// </summary>
        protected override void SetButtonSelected(CalendarButton button, SpecialDate special)
        {
            SvgImageSource bluredButtonSouce = null;

            try
            {
                // Picks the first resource whose name ends with ".Images." plus the file name; the
                // image source gets a function that opens the stream, not an open stream.
                var resourcePath = ResourcesAssembly.GetManifestResourceNames().FirstOrDefault(o =>
                    o.EndsWith(".Images." + SelectedDayBackground, StringComparison.InvariantCulture));

                bluredButtonSouce = SvgImageSource.FromStream(() => ResourcesAssembly.GetManifestResourceStream(resourcePath));
            }
            catch (Exception ex)
            {
                // Ignored
            }

            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // Set on the main thread with the rest; a null special date clears the
                    // pattern.
                    button.BackgroundPattern = special?.BackgroundPattern;

                    ((StaffCalendarButton) button).CachedImage.Source = bluredButtonSouce;

                    // Fallback styles follow whether the day lies outside the shown month.
                    var color = button.IsOutOfMonth ? DatesBackgroundColorOutsideMonth : DatesBackgroundColor;
                    var textColor = button.IsOutOfMonth ? DatesTextColorOutsideMonth : DatesTextColor;
                    var fontAttributes = button.IsOutOfMonth
                        ? DatesFontAttributesOutsideMonth
                        : DatesFontAttributes;
                    var fontFamily = button.IsOutOfMonth ? DatesFontFamilyOutsideMonth : DatesFontFamily;

                    button.IsEnabled = true;
                    button.IsSelected = true;
                    button.FontSize = SelectedFontSize;
                    button.BackgroundColor = Color.Transparent;
                    // Precedence for fonts and text colour: the Selected* setting when set, then
                    // the special date's value, then the in-month or out-of-month default.
                    button.FontAttributes = SelectedFontAttributes == FontAttributes.None
                        ? special?.FontAttributes == null ? fontAttributes : special.FontAttributes.Value : SelectedFontAttributes;
                    button.FontFamily = !string.IsNullOrEmpty(SelectedFontFamily)
                        ? SelectedFontFamily
                        : (special != null && !string.IsNullOrEmpty(special.FontFamily)
                            ? special.FontFamily
                            : fontFamily);

                    // Buttons marked IsOld keep their current text colour.
                    if (!button.IsOld)
                        button.TextColor = SelectedTextColor != Color.Default
                            ? SelectedTextColor
                            : special?.TextColor == null ? textColor : special.TextColor.Value;

                    // If a previous button is on record with a date no later than this one, the
                    // helper restyles it; otherwise this button becomes the one on record for the
                    // next selection to compare against.
                    if (SelectHelper.LastButton != null && SelectHelper.LastButton.Date != null && button.Date != null && SelectHelper.LastButton.Date.Value.Date <= button.Date.Value.Date)
                    {
                        SelectHelper.SetLastButtonBackground();
                    }
                    else
                    {
                        SelectHelper.LastButton = (StaffCalendarButton) button;
                    }
                }
                catch (Exception ex)
                {
                    // Ignored
                }
            });
        }

        /// <summary>
        /// Gives the helper's recorded button the seleccionado_ida.svg image, then always clears
        /// the record, even if loading failed. SelectedDayBackground keeps this value until the
        /// next selection sets it.
        /// </summary>
        public void SetLastButtonsBackground(StaffCalendarButton button)
        {
            try
            {
                SelectedDayBackground = "seleccionado_ida.svg";

                var resourcePath = ResourcesAssembly.GetManifestResourceNames().FirstOrDefault(o =>
                    o.EndsWith(".Images." + SelectedDayBackground, StringComparison.InvariantCulture));
            
                var bluredButtonSouce = SvgImageSource.FromStream(() => ResourcesAssembly.GetManifestResourceStream(resourcePath));
                
                SelectHelper.LastButton.CachedImage.Source = bluredButtonSouce;
            }
            catch (Exception ex)
            {
                // Ignored
            }

            SelectHelper.LastButton = null;
        }
        
        /// <summary>
        /// Applies normal selection first, then queues the SameDayBackGround image, which is set
        /// after the selection update is queued and so replaces its image.
        /// </summary>
        private void SetButtonDoubleSelected(StaffCalendarButton button, SpecialDate special)
        {
            SetButtonSelected(button, special);
            SvgImageSource bluredButtonSouce = null;

            try
            {
                var resourcePath = ResourcesAssembly.GetManifestResourceNames().FirstOrDefault(o =>
                    o.EndsWith(".Images." + SameDayBackGround, StringComparison.InvariantCulture));
                
                bluredButtonSouce = SvgImageSource.FromStream(() => ResourcesAssembly.GetManifestResourceStream(resourcePath));
            }
            catch (Exception ex)
            {
                // Ignored
            }
            
            Device.BeginInvokeOnMainThread(() =>
            {
                // The flag makes the colour-change methods use the DoubleSelected colours for this
                // button.
                button.IsDoubleSelected = true;
                button.CachedImage.Source = bluredButtonSouce;
            });
        }

        /// <summary>
        /// Gives each listed button the MiddleBackground image. Runs on the calling thread, and a
        /// failure stops the loop, leaving later buttons unchanged.
        /// </summary>
        public void SetMiddleButtonsBackground(List<CalendarButton> buttons)
        {

            try
            {
                // The foreach casts every entry to StaffCalendarButton.
                foreach (StaffCalendarButton button in buttons)
                {
                    var resourcePath = ResourcesAssembly.GetManifestResourceNames().FirstOrDefault(o =>
                        o.EndsWith(".Images." + MiddleBackground, StringComparison.InvariantCulture));

                    var bluredButtonSouce =
                        SvgImageSource.FromStream(() => ResourcesAssembly.GetManifestResourceStream(resourcePath));
                    
                    button.CachedImage.Source = bluredButtonSouce;
                }
            }
            catch (Exception ex)
            {
                // Ignored
            }
        }

        /// <summary>
        /// Called from the SelectHelper property callback; does nothing when the helper is set to
        /// null.
        /// </summary>
        private void RegisterCalendarInSelectedHelper()
        {
            SelectHelper?.RegisterCalendar(this);
        }

        /// <summary>
        /// Makes the base's ResetButton callable from outside, for example by the helper.
        /// </summary>
        public void ResetButton(CalendarButton b)
        {
            base.ResetButton(b);
        }
        
        /// <summary>
        /// After the base changes month, days outside StartDate's month are blanked.
        /// </summary>
        protected override void ChangeCalendar(CalendarChanges changes)
        {
            base.ChangeCalendar(changes);
            DeleteNotThisMonthDates();
        }

        /// <summary>
        /// On the main thread, gives the button whose date is today the TodayBackground image and a
        /// transparent background; other buttons are left as they are.
        /// </summary>
        public void ApplyTodayStyle()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    foreach (CalendarButton calendarButton in buttons)
                    {
                        StaffCalendarButton staffCalendarButton = (StaffCalendarButton) calendarButton;
                        
                        if (staffCalendarButton.Date != null)
                        {
                            if (calendarButton.Date.Value.Date == DateTime.Today.Date)
                            {
                                
                                var resourcePath = ResourcesAssembly.GetManifestResourceNames().FirstOrDefault(o =>
                                    o.EndsWith(".Images." + TodayBackground, StringComparison.InvariantCulture));
                                
                                var bluredButtonSouce = SvgImageSource.FromStream(() => ResourcesAssembly.GetManifestResourceStream(resourcePath));
                                
                                staffCalendarButton.CachedImage.Source = bluredButtonSouce;
                                
                                staffCalendarButton.BackgroundColor = Color.Transparent;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {

                    // Ignored
                }
            });
        }

        /// <summary>
        /// Enables every day inside the selectable window, greying weekends and using
        /// MonthYearDatesTextColor for weekdays; outside the window, days listed in blankDays are
        /// disabled unless they are the selected date.
        /// </summary>
        public void ApplyBlankDays(List<DateTime> blankDays)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    var today = DateTime.Today;
                    var maxDate = MaxDateAvalaible ? DateTime.Today.AddMonths(2).Date : DateTime.MaxValue;
                    
                    foreach (CalendarButton calendarButton in buttons)
                    {
                        StaffCalendarButton staffCalendarButton = (StaffCalendarButton) calendarButton;
                        if(staffCalendarButton.Date != null)
                        {
                            // This branch comes first, so a date inside the window is re-enabled
                            // even when blankDays lists it.
                            if (staffCalendarButton.Date >= today.Date && staffCalendarButton.Date <= maxDate)
                            {
                                staffCalendarButton.IsEnabled = true;
                                staffCalendarButton.TextColor = staffCalendarButton.Date.Value.DayOfWeek == DayOfWeek.Saturday
                                                                || staffCalendarButton.Date.Value.DayOfWeek == DayOfWeek.Sunday
                                    ? DatesTextColorOld
                                    : MonthYearDatesTextColor;
                            }
                            else if (blankDays.Any(b => b.Date == staffCalendarButton.Date && b.Month == staffCalendarButton.Date?.Month))
                            {
                                if (SelectedDate != staffCalendarButton.Date)
                                {
                                    staffCalendarButton.IsEnabled = false;
                                    staffCalendarButton.TextColor = DatesTextColorOld;
                                }
                            }
                        }

                    }
                }
                catch (Exception ex)
                {
                    // Ignored
                }
            });
        }

        /// <summary>
        /// For each confirmed holiday, marks its visible days: the first and last days get start
        /// and end images, the days between get the range image, and all of them are disabled.
        /// </summary>
        public void ApplyConfirmedHolidaysDays(List<Holiday> confirmedHolidays)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    foreach (var holiday in confirmedHolidays)
                    {
                        // A lazy query over buttons; each later use runs it again over the current
                        // list.
                        var buttonsInRange = buttons.Where(x => 
                            x.Date?.Date >= holiday.InitialDate.Date && x.Date?.Date <= holiday.EndDate.Date);
                        
                        var initialDateButton = buttonsInRange.Where(x=>
                            x.Date?.Date == holiday.InitialDate.Date).FirstOrDefault();
                        
                        var endDateButton = buttonsInRange.Where(x=>
                            x.Date?.Date == holiday.EndDate.Date).FirstOrDefault();
                        
                        if (initialDateButton != null)
                        {
                            var resourcePath = ResourcesAssembly.GetManifestResourceNames().FirstOrDefault(o =>
                                o.EndsWith(".Images." + InitialDateConfirmedHolidayBck, StringComparison.InvariantCulture));
                                
                            var bluredButtonSouce = SvgImageSource.FromStream(() => ResourcesAssembly.GetManifestResourceStream(resourcePath));
                                
                            ((StaffCalendarButton) initialDateButton).CachedImage.Source = bluredButtonSouce;
                            initialDateButton.IsEnabled = false;
                        }
                        
                        if (endDateButton != null)
                        {
                            var resourcePath = ResourcesAssembly.GetManifestResourceNames().FirstOrDefault(o =>
                                o.EndsWith(".Images." + EndDateConfirmedBack, StringComparison.InvariantCulture));
                                
                            var bluredButtonSouce = SvgImageSource.FromStream(() => ResourcesAssembly.GetManifestResourceStream(resourcePath));
                                
                            ((StaffCalendarButton) endDateButton).CachedImage.Source = bluredButtonSouce;
                            endDateButton.IsEnabled = false;
                        }

                        // A one-day holiday has the same start and end button, so the single-day
                        // image replaces the end image set just above.
                        if (initialDateButton != null && endDateButton != null && initialDateButton.Equals(endDateButton))
                        {
                            var resourcePath = ResourcesAssembly.GetManifestResourceNames().FirstOrDefault(o =>
                                o.EndsWith(".Images." + HolidayBackgroundOneDay, StringComparison.InvariantCulture));
                                
                            var bluredButtonSouce = SvgImageSource.FromStream(() => ResourcesAssembly.GetManifestResourceStream(resourcePath));
                                
                            ((StaffCalendarButton) endDateButton).CachedImage.Source = bluredButtonSouce;
                            endDateButton.IsEnabled = false;
                        }
                        
                        // Only ranges of two or more visible days have middle days. For a holiday
                        // from day 3 to day 6, days 3 and 6 are removed from the list, and days 4
                        // and 5 get the range image.
                        if (buttonsInRange != null && buttonsInRange.Count() > 1)
                        {
                            var middleButtonsInRange = buttonsInRange.ToList();

                            // When the start or end lies outside the shown month, its button is
                            // null and stays in the list, so that edge day is drawn as a middle
                            // day.
                            if (initialDateButton != null)
                                middleButtonsInRange.RemoveAt(middleButtonsInRange.IndexOf(initialDateButton));

                            if (endDateButton != null)
                                middleButtonsInRange.RemoveAt(middleButtonsInRange.IndexOf(endDateButton));
                                
                            foreach (var middleButton in middleButtonsInRange)
                            {
                                var resourcePath = ResourcesAssembly.GetManifestResourceNames().FirstOrDefault(o =>
                                    o.EndsWith(".Images." + RangeDateConfirmedBack, StringComparison.InvariantCulture));
                                
                                var bluredButtonSouce = SvgImageSource.FromStream(() => ResourcesAssembly.GetManifestResourceStream(resourcePath));
                                
                                ((StaffCalendarButton) middleButton).CachedImage.Source = bluredButtonSouce;
                                middleButton.IsEnabled = false;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Ignored
                }
            });
        }

        /// <summary>
        /// Disables festive weekdays unless selected, flagging them FestiveDay with the festive
        /// colour, and disables every dated day before firstHolidayDayAvailable; weekend festive
        /// days are left to the date check.
        /// </summary>
        public void ApplyFestiveDaysAndFirstHolidayDayAvailable(List<ResponseFestiveCalendarDto> festiveDays, DateTime firstHolidayDayAvailable)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    foreach (CalendarButton calendarButton in buttons)
                    {
                        StaffCalendarButton staffCalendarButton = (StaffCalendarButton) calendarButton;
                        if(staffCalendarButton.Date != null)
                        {
                            if (festiveDays.Any(b => b.Date.Date == staffCalendarButton.Date && b.Date.Month == staffCalendarButton.Date?.Month) 
                                && SelectedDate != staffCalendarButton.Date
                                && staffCalendarButton.Date.Value.DayOfWeek != DayOfWeek.Saturday
                                && staffCalendarButton.Date.Value.DayOfWeek != DayOfWeek.Sunday)
                            {
                                staffCalendarButton.IsEnabled = false;
                                staffCalendarButton.FestiveDay = true;
                                staffCalendarButton.TextColor = FestiveDatesTextColor;
                                // Festive days skip the date check, so they keep the festive
                                // colour even before the first available day.
                                continue;
                            }
                            
                            if (staffCalendarButton.Date < firstHolidayDayAvailable.Date)
                            {
                                staffCalendarButton.IsEnabled = false;
                                staffCalendarButton.TextColor = DatesTextColorOld;
                            }
                        }

                    }
                    
                   // Reapplies the today marker last, because the steps above may have changed
                   // today's button.
                   ApplyTodayStyle();
                }
                catch (Exception ex)
                {
                    // Ignored
                }
            });
        }

        /// <summary>
        /// Clears the date and both text fields of every button outside StartDate's month, so the
        /// other methods, which skip null dates, leave those cells blank.
        /// </summary>
        private void DeleteNotThisMonthDates()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    foreach (CalendarButton baseCalendarButton in buttons)
                    {
                        if (baseCalendarButton.Date != null)
                        {
                            if (baseCalendarButton.Date.Value.Month != StartDate.Month)
                            {
                                baseCalendarButton.Date = null;
                                baseCalendarButton.TextWithoutMeasure = string.Empty;
                                baseCalendarButton.Text = string.Empty;
                            }
                        }

                    }
                }
                catch (Exception ex)
                {
                    // Ignored
                }
            });
        }

        /// <summary>
        /// New buttons take the calendar's current border, font and date text settings with a
        /// transparent background, so the image behind them shows through.
        /// </summary>
        private StaffCalendarButton BuildStaffButton()
        {
            return new StaffCalendarButton
            {
                CornerRadius = 0,
                BorderWidth = BorderWidth,
                BorderColor = BorderColor,
                FontSize = DatesFontSize,
                BackgroundColor = Color.Transparent,
                TextColor = DatesTextColor,
                FontAttributes = DatesFontAttributes,
                FontFamily = DatesFontFamily,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
        }
    }
}
