using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Calendar
{
    /// <summary>
    /// A month calendar: a row of weekday names, then six weeks of day buttons starting on
    /// <see cref="StartDay"/> (days of the months around it included). Tapping a day selects it and
    /// runs <see cref="DateCommand"/>. <see cref="ViewType"/> switches to the twelve months of the
    /// year (Month) or to twelve years (Year), whose buttons run <see cref="MonthButtonCommand"/> and
    /// <see cref="YearButtonCommand"/>.
    /// Derived calendars change how days are built and styled by overriding
    /// <see cref="CreateButtons"/> (which fills <see cref="buttons"/>, <see cref="separators"/> and
    /// <see cref="calendar"/>) and the SetButton* methods.
    /// </summary>
    public partial class Calendar : ContentView, IDisposable
    {
        private const int Weeks = 6;
        private const double WeekNumberWidth = 30;

        /// <summary>
        /// The day buttons, week after week, in the order of their dates.
        /// </summary>
        protected List<CalendarButton> buttons = new List<CalendarButton>();

        /// <summary>
        /// The lines above the weeks, when <see cref="ShowWeekSeparator"/> is set.
        /// </summary>
        protected List<BoxView> separators = new List<BoxView>();

        /// <summary>
        /// The grid the day buttons sit in.
        /// </summary>
        protected Grid calendar;

        private readonly StackLayout mainView;
        private readonly Grid weekdays;
        private readonly List<Label> weekdayLabels = new List<Label>();
        private readonly Grid weekNumbers;
        private readonly List<Label> weekNumberLabels = new List<Label>();
        private readonly ContentView outerBorder;
        private readonly Grid daysRow;
        private readonly Label monthYearTitle;
        private readonly Grid monthYearGrid;
        private readonly List<CalendarButton> monthYearButtons = new List<CalendarButton>();

        private readonly bool built;
        private bool changingByClick;

        /// <summary>
        /// Raised each time the days have been filled in (new month, new limits, new styles).
        /// </summary>
        public event EventHandler OnEndRenderCalendar;

        public Calendar()
        {
            weekdays = new Grid { ColumnSpacing = 0, RowSpacing = 0, Padding = 0 };
            for (var i = 0; i < 7; i++)
            {
                weekdays.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                var label = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                weekdayLabels.Add(label);
                weekdays.Children.Add(label, i, 0);
            }

            weekNumbers = new Grid { RowSpacing = 0, Padding = 0, WidthRequest = WeekNumberWidth };
            for (var i = 0; i < Weeks; i++)
                weekNumberLabels.Add(new Label
                {
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                });

            daysRow = new Grid { ColumnSpacing = 0, RowSpacing = 0, Padding = 0 };
            daysRow.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            daysRow.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            outerBorder = new ContentView
            {
                Content = daysRow,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            monthYearTitle = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(0, 0, 0, 10)
            };

            monthYearGrid = new Grid { ColumnSpacing = 5, RowSpacing = 5, VerticalOptions = LayoutOptions.FillAndExpand };
            for (var i = 0; i < 3; i++)
                monthYearGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            for (var i = 0; i < 4; i++)
                monthYearGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            for (var i = 0; i < 12; i++)
            {
                var button = new CalendarButton { CornerRadius = 0, Padding = 0 };
                button.Clicked += OnMonthYearClicked;
                monthYearButtons.Add(button);
                monthYearGrid.Children.Add(button, i % 3, i / 3);
            }

            mainView = new StackLayout { Spacing = 0, Padding = 0 };
            Content = mainView;

            CreateButtons();
            PlaceDays();
            ApplyOuterBorder();

            built = true;
            ShowView();
        }

        /// <summary>
        /// The day buttons, week after week.
        /// </summary>
        public List<CalendarButton> Buttons => buttons;

        #region Building

        /// <summary>
        /// Builds <see cref="calendar"/> with six weeks of seven day buttons (and, with
        /// <see cref="ShowWeekSeparator"/>, a line above each week). Dates and styles are set
        /// afterwards by <see cref="ChangeCalendar"/>.
        /// </summary>
        protected virtual void CreateButtons()
        {
            buttons.Clear();
            separators.Clear();

            calendar = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = 0,
                BackgroundColor = BorderColor
            };

            for (var i = 0; i < 7; i++)
                calendar.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            for (var j = 0; j < Weeks; j++)
            {
                if (ShowWeekSeparator)
                    calendar.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Absolute) });
                calendar.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            }

            for (var j = 0; j < Weeks; j++)
            {
                if (ShowWeekSeparator)
                {
                    var separator = new BoxView { Color = WeekSeparatorColor };
                    separators.Add(separator);
                    calendar.Children.Add(separator, 0, j * 2);
                    Grid.SetColumnSpan(separator, 7);
                }

                for (var i = 0; i < 7; i++)
                {
                    var button = new CalendarButton
                    {
                        CornerRadius = 0,
                        Padding = 0,
                        BorderWidth = BorderWidth,
                        BorderColor = BorderColor,
                        FontSize = DatesFontSize,
                        BackgroundColor = DatesBackgroundColor,
                        TextColor = DatesTextColor,
                        FontAttributes = DatesFontAttributes,
                        FontFamily = DatesFontFamily,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand
                    };
                    button.Clicked += OnDateClicked;
                    button.SizeChanged += (sender, args) => button.HeightRequest = button.Width * DatesAspectRatio;

                    buttons.Add(button);
                    calendar.Children.Add(button, i, ShowWeekSeparator ? j * 2 + 1 : j);
                }
            }
        }

        /// <summary>
        /// Puts the week numbers and the <see cref="calendar"/> grid (as built last) side by side.
        /// </summary>
        private void PlaceDays()
        {
            daysRow.Children.Clear();

            weekNumbers.Children.Clear();
            weekNumbers.RowDefinitions.Clear();
            for (var j = 0; j < Weeks; j++)
            {
                if (ShowWeekSeparator)
                    weekNumbers.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Absolute) });
                weekNumbers.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                weekNumbers.Children.Add(weekNumberLabels[j], 0, ShowWeekSeparator ? j * 2 + 1 : j);
            }

            weekNumbers.BackgroundColor = NumberOfWeekBackgroundColor;
            weekNumbers.IsVisible = ShowNumberOfWeek;
            daysRow.Children.Add(weekNumbers, 0, 0);

            if (calendar != null)
                daysRow.Children.Add(calendar, 1, 0);
        }

        /// <summary>
        /// Builds the day buttons again (their layout changed) and fills them in.
        /// </summary>
        private void RebuildDays()
        {
            if (!built)
                return;

            foreach (var button in buttons)
                button.Clicked -= OnDateClicked;

            CreateButtons();
            PlaceDays();
            ChangeCalendar(CalendarChanges.All);
        }

        private void ApplyOuterBorder()
        {
            outerBorder.Padding = new Thickness(OuterBorderWidth);
            outerBorder.BackgroundColor = BorderColor;
        }

        /// <summary>
        /// Shows the view <see cref="ViewType"/> asks for and fills it in.
        /// </summary>
        private void ShowView()
        {
            if (!built)
                return;

            mainView.Children.Clear();

            if (ViewType == DateTypeEnum.Normal)
            {
                weekNumbers.IsVisible = ShowNumberOfWeek;
                weekdays.Padding = new Thickness(ShowNumberOfWeek ? WeekNumberWidth + OuterBorderWidth : OuterBorderWidth, 0, OuterBorderWidth, 0);
                if (WeekdaysShow)
                    mainView.Children.Add(weekdays);
                mainView.Children.Add(outerBorder);
            }
            else
            {
                if (EnableTitleMonthYearView)
                    mainView.Children.Add(monthYearTitle);
                mainView.Children.Add(monthYearGrid);
            }

            ChangeCalendar(CalendarChanges.All);
        }

        #endregion

        #region Filling in

        /// <summary>
        /// Fills in the days of the month of <see cref="StartDate"/> (dates, texts, styles, the
        /// selected day, the special dates and the limits), the week numbers and the Month/Year
        /// buttons, then raises <see cref="OnEndRenderCalendar"/>.
        /// </summary>
        protected virtual void ChangeCalendar(CalendarChanges changes)
        {
            if (!built)
                return;

            if ((changes & CalendarChanges.StartDay) != 0)
                UpdateWeekdays();

            var first = FirstShownDay();
            var selected = SelectedDate?.Date;

            for (var i = 0; i < buttons.Count; i++)
            {
                var button = buttons[i];
                var date = first.AddDays(i);

                button.Date = date;
                button.IsOutOfMonth = date.Month != StartDate.Month || date.Year != StartDate.Year;
                button.TextWithoutMeasure = date.Day.ToString(CultureInfo.CurrentCulture);
                button.IsSelected = selected == date;

                if (IsDisabled(date))
                    SetButtonDisabled(button);
                else if (button.IsSelected)
                    SetButtonSelected(button, FindSpecialDate(date));
                else
                    SetButtonNormal(button);
            }

            var cultureCalendar = CultureInfo.CurrentCulture.Calendar;
            for (var j = 0; j < weekNumberLabels.Count; j++)
            {
                var label = weekNumberLabels[j];
                label.Text = cultureCalendar.GetWeekOfYear(first.AddDays(j * 7), CalendarWeekRule.FirstFourDayWeek, StartDay)
                    .ToString(CultureInfo.CurrentCulture);
                label.TextColor = WeekdaysTextColor;
                label.FontSize = WeekdaysFontSize;
            }

            FillMonthYearButtons();

            OnEndRenderCalendar?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The first day shown: the <see cref="StartDay"/> on or before the first of the month.
        /// </summary>
        protected DateTime FirstShownDay()
        {
            var firstOfMonth = new DateTime(StartDate.Year, StartDate.Month, 1);
            var back = ((int)firstOfMonth.DayOfWeek - (int)StartDay + 7) % 7;
            return firstOfMonth.AddDays(-back);
        }

        /// <summary>
        /// A day is disabled before <see cref="MinDate"/>, after <see cref="MaxDate"/>, or when it
        /// is a special date that cannot be selected.
        /// </summary>
        protected bool IsDisabled(DateTime date)
        {
            if (MinDate.HasValue && date.Date < MinDate.Value.Date)
                return true;
            if (MaxDate.HasValue && date.Date > MaxDate.Value.Date)
                return true;

            var special = FindSpecialDate(date);
            return special != null && !special.Selectable;
        }

        protected SpecialDate FindSpecialDate(DateTime? date)
        {
            if (!date.HasValue)
                return null;

            return SpecialDates?.FirstOrDefault(s => s != null && s.Date.Date == date.Value.Date);
        }

        private void UpdateWeekdays()
        {
            var names = CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedDayNames;
            for (var i = 0; i < weekdayLabels.Count; i++)
            {
                var name = names[((int)StartDay + i) % 7];
                var label = weekdayLabels[i];
                label.Text = string.IsNullOrEmpty(name) ? name : char.ToUpper(name[0], CultureInfo.CurrentCulture) + name.Substring(1);
                label.TextColor = WeekdaysTextColor;
                label.FontSize = WeekdaysFontSize;
            }
        }

        /// <summary>
        /// Month view: the twelve months of the year of <see cref="StartDate"/>. Year view: twelve
        /// years, the year of <see cref="StartDate"/> fifth. Months and years outside
        /// <see cref="MonthYearMinDate"/> and <see cref="MonthYearMaxDate"/> are disabled; the one of
        /// <see cref="StartDate"/> is shown selected.
        /// </summary>
        private void FillMonthYearButtons()
        {
            if (!built || ViewType == DateTypeEnum.Normal)
                return;

            var min = MonthYearMinDate;
            // An unset maximum (default DateTime) sets no limit.
            var max = MonthYearMaxDate == DateTime.MinValue ? DateTime.MaxValue : MonthYearMaxDate;
            var format = CultureInfo.CurrentCulture.DateTimeFormat;

            if (ViewType == DateTypeEnum.Month)
            {
                monthYearTitle.Text = StartDate.Year.ToString(CultureInfo.CurrentCulture);
                for (var i = 0; i < monthYearButtons.Count; i++)
                {
                    var date = new DateTime(StartDate.Year, i + 1, 1);
                    var name = format.GetAbbreviatedMonthName(i + 1).TrimEnd('.');
                    var enabled = date >= new DateTime(min.Year, min.Month, 1) && date <= max;
                    StyleMonthYearButton(monthYearButtons[i], date,
                        string.IsNullOrEmpty(name) ? name : char.ToUpper(name[0], CultureInfo.CurrentCulture) + name.Substring(1),
                        enabled, i + 1 == StartDate.Month);
                }
            }
            else
            {
                var firstYear = Math.Max(1, StartDate.Year - 4);
                monthYearTitle.Text = $"{firstYear} - {firstYear + monthYearButtons.Count - 1}";
                for (var i = 0; i < monthYearButtons.Count; i++)
                {
                    var year = firstYear + i;
                    var date = new DateTime(year, 1, 1);
                    var enabled = year >= min.Year && year <= max.Year;
                    StyleMonthYearButton(monthYearButtons[i], date, year.ToString(CultureInfo.CurrentCulture), enabled,
                        year == StartDate.Year);
                }
            }

            monthYearTitle.TextColor = MonthYearDatesTextColor;
            monthYearTitle.FontSize = MonthYearDatesFontSize;
        }

        private void StyleMonthYearButton(CalendarButton button, DateTime date, string text, bool enabled, bool selected)
        {
            button.Date = date;
            button.TextWithoutMeasure = text;
            button.IsEnabled = enabled;
            button.IsSelected = selected;
            button.BackgroundColor = MonthYearDatesBackgroundColor;
            button.TextColor = enabled ? MonthYearDatesTextColor : MonthYearDatesDisabledTextColor;
            button.FontAttributes = MonthYearDatesFontAttributes;
            button.FontSize = MonthYearDatesFontSize;
            button.BorderColor = selected ? SelectedBorderColor : BorderColor;
            button.BorderWidth = selected ? SelectedBorderWidth : BorderWidth;
        }

        #endregion

        #region Day styles

        /// <summary>
        /// Shows a day as a plain, pickable day: the in-month or out-of-month colours and font
        /// (past days in <see cref="DatesTextColorOld"/> when set), overridden by its special date.
        /// </summary>
        protected virtual void SetButtonNormal(CalendarButton button)
        {
            var special = FindSpecialDate(button.Date);
            var outside = button.IsOutOfMonth;

            var textColor = outside
                ? DatesTextColorOutsideMonth
                : button.IsOld && DatesTextColorOld != Color.Default ? DatesTextColorOld : DatesTextColor;

            button.IsSelected = false;
            button.IsEnabled = true;
            button.BorderWidth = BorderWidth;
            button.BorderColor = special?.BorderColor ?? BorderColor;
            button.BackgroundColor = special?.BackgroundColor ?? (outside ? DatesBackgroundColorOutsideMonth : DatesBackgroundColor);
            button.TextColor = special?.TextColor ?? textColor;
            button.FontAttributes = special?.FontAttributes ?? (outside ? DatesFontAttributesOutsideMonth : DatesFontAttributes);
            button.FontFamily = !string.IsNullOrEmpty(special?.FontFamily)
                ? special.FontFamily
                : outside ? DatesFontFamilyOutsideMonth : DatesFontFamily;
            button.FontSize = special?.FontSize ?? DatesFontSize;
            button.BackgroundPattern = special?.BackgroundPattern;
        }

        /// <summary>
        /// Shows a day as selected: the Selected* values where set, otherwise the special date's,
        /// otherwise the day's own.
        /// </summary>
        protected virtual void SetButtonSelected(CalendarButton button, SpecialDate special)
        {
            var outside = button.IsOutOfMonth;

            button.IsEnabled = true;
            button.IsSelected = true;
            button.BorderWidth = SelectedBorderWidth;
            button.BorderColor = SelectedBorderColor;
            button.BackgroundColor = SelectedBackgroundColor != Color.Default
                ? SelectedBackgroundColor
                : special?.BackgroundColor ?? (outside ? DatesBackgroundColorOutsideMonth : DatesBackgroundColor);
            button.TextColor = SelectedTextColor != Color.Default
                ? SelectedTextColor
                : special?.TextColor ?? (outside ? DatesTextColorOutsideMonth : DatesTextColor);
            button.FontAttributes = SelectedFontAttributes != FontAttributes.None
                ? SelectedFontAttributes
                : special?.FontAttributes ?? (outside ? DatesFontAttributesOutsideMonth : DatesFontAttributes);
            button.FontFamily = !string.IsNullOrEmpty(SelectedFontFamily)
                ? SelectedFontFamily
                : !string.IsNullOrEmpty(special?.FontFamily)
                    ? special.FontFamily
                    : outside ? DatesFontFamilyOutsideMonth : DatesFontFamily;
            button.FontSize = SelectedFontSize;
            button.BackgroundPattern = special?.BackgroundPattern;
        }

        /// <summary>
        /// Shows a day that cannot be picked.
        /// </summary>
        protected virtual void SetButtonDisabled(CalendarButton button)
        {
            button.IsSelected = false;
            button.IsEnabled = false;
            button.BorderWidth = BorderWidth;
            button.BorderColor = DisabledBorderColor;
            button.BackgroundColor = DisabledBackgroundColor;
            button.TextColor = DisabledTextColor;
            button.FontAttributes = DisabledFontAttributes;
            button.FontFamily = DatesFontFamily;
            button.FontSize = DisabledFontSize;
            button.BackgroundPattern = FindSpecialDate(button.Date)?.BackgroundPattern;
        }

        /// <summary>
        /// Takes a day back to how it shows unselected: disabled when outside the limits,
        /// plain otherwise.
        /// </summary>
        protected void ResetButton(CalendarButton button)
        {
            if (button.Date.HasValue && IsDisabled(button.Date.Value))
                SetButtonDisabled(button);
            else
                SetButtonNormal(button);
        }

        protected virtual void ChangeSelectedBorderColor(Color newValue, Color oldValue)
        {
            if (newValue == oldValue)
                return;

            buttons.FindAll(b => b.IsSelected).ForEach(b => b.BorderColor = newValue);
        }

        protected virtual void ChangeSelectedBackgroundColor(Color newValue, Color oldValue)
        {
            if (newValue == oldValue)
                return;

            buttons.FindAll(b => b.IsSelected).ForEach(b => SetButtonSelected(b, FindSpecialDate(b.Date)));
        }

        #endregion

        #region Selection

        /// <summary>
        /// Moves the selection to <paramref name="date"/>: the day selected before is shown
        /// unselected, the new one selected. When <paramref name="clicked"/> (the user tapped it)
        /// <see cref="DateCommand"/> runs with the date. Returns false when the day is not shown or
        /// cannot be picked (the selection is then only cleared).
        /// </summary>
        protected virtual bool ChangeSelectedDate(DateTime? date, bool clicked = true)
        {
            foreach (var previous in buttons.Where(b => b.IsSelected && (!date.HasValue || b.Date?.Date != date.Value.Date)).ToList())
                ResetButton(previous);

            if (!date.HasValue)
                return false;

            var button = buttons.Find(b => b.Date.HasValue && b.Date.Value.Date == date.Value.Date && b.IsEnabled);
            if (button == null)
                return false;

            SetButtonSelected(button, FindSpecialDate(date));

            if (clicked && DateCommand?.CanExecute(date.Value) == true)
                DateCommand.Execute(date.Value);

            return true;
        }

        private void OnDateClicked(object sender, EventArgs e)
        {
            var date = (sender as CalendarButton)?.Date;
            if (!date.HasValue)
                return;

            // Tapping the day already selected does not change the property, so the selection
            // (and the command) is run directly.
            if (SelectedDate?.Date == date.Value.Date)
            {
                ChangeSelectedDate(date.Value.Date, true);
                return;
            }

            changingByClick = true;
            try
            {
                SelectedDate = date.Value.Date;
            }
            finally
            {
                changingByClick = false;
            }
        }

        private void OnMonthYearClicked(object sender, EventArgs e)
        {
            var date = (sender as CalendarButton)?.Date;
            if (!date.HasValue)
                return;

            if (ViewType == DateTypeEnum.Month)
            {
                if (MonthButtonCommand?.CanExecute(date.Value) == true)
                    MonthButtonCommand.Execute(date.Value);

                if (NavigateToMonthInMonthYearView)
                {
                    StartDate = date.Value;
                    ViewType = DateTypeEnum.Normal;
                }
            }
            else if (ViewType == DateTypeEnum.Year)
            {
                if (YearButtonCommand?.CanExecute(date.Value) == true)
                    YearButtonCommand.Execute(date.Value);

                if (NavigateToMonthInMonthYearView)
                {
                    StartDate = new DateTime(date.Value.Year, StartDate.Month, 1);
                    ViewType = DateTypeEnum.Month;
                }
            }
        }

        #endregion

        /// <summary>
        /// Lets the buttons go: their handlers are removed, the render event is cleared and the
        /// views are emptied.
        /// </summary>
        public void Dispose()
        {
            foreach (var button in buttons)
                button.Clicked -= OnDateClicked;
            foreach (var button in monthYearButtons)
                button.Clicked -= OnMonthYearClicked;

            OnEndRenderCalendar = null;

            buttons.Clear();
            separators.Clear();
            monthYearButtons.Clear();
            calendar?.Children.Clear();
            daysRow.Children.Clear();
            mainView.Children.Clear();
        }
    }
}
