/*
 * Declares the calendar's bindable properties, each with a wrapper over GetValue and SetValue.
 * Their change callbacks go to a few refresh methods of the partial class: ChangeCalendar with a
 * CalendarChanges value, ShowView, RebuildDays, UpdateWeekdays, ApplyOuterBorder,
 * FillMonthYearButtons and the selected-colour handlers. The DayStyle and MonthYearStyle factories
 * give whole families of style properties one shared refresh. NamedSize properties restyle nothing
 * themselves; each writes the matching double font size, and that property's callback does the
 * refresh. Callbacks run only when a value actually changes, never for a default, and some
 * properties have no callback at all.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Calendar
{
    /// <summary>
    /// The bindable properties of <see cref="Calendar"/>. Colours left at <see cref="Color.Default"/>
    /// fall back to the plain day colours; font sizes given as a <see cref="NamedSize"/> are turned
    /// into the matching point size.
    /// </summary>
    public partial class Calendar
    {
        #region What is shown

        /// <summary>
        /// Any day of the month shown (Normal view), or of the year shown (Month view).
        /// </summary>
        public static readonly BindableProperty StartDateProperty =
            BindableProperty.Create(nameof(StartDate), typeof(DateTime), typeof(Calendar), DateTime.Today,
                propertyChanged: (b, o, n) => ((Calendar)b).ChangeCalendar(CalendarChanges.StartDate));

        /// <summary>
        /// The default DateTime.Today is evaluated once, when the property is created, so every
        /// calendar made later in the same run starts from that day. Any change calls
        /// ChangeCalendar(CalendarChanges.StartDate).
        /// </summary>
        public DateTime StartDate
        {
            get => (DateTime)GetValue(StartDateProperty);
            set => SetValue(StartDateProperty, value);
        }

        public static readonly BindableProperty SelectedDateProperty =
            BindableProperty.Create(nameof(SelectedDate), typeof(DateTime?), typeof(Calendar), null, BindingMode.TwoWay,
                propertyChanged: (b, o, n) =>
                {
                    var calendar = (Calendar)b;
                    // n as DateTime? gives null for a cleared selection. changingByClick is read
                    // at this moment, so its value during the SetValue call is what
                    // ChangeSelectedDate receives.
                    calendar.ChangeSelectedDate(n as DateTime?, calendar.changingByClick);
                });

        /// <summary>
        /// The picked day; only its date part counts.
        /// </summary>
        public virtual DateTime? SelectedDate
        {
            // Virtual, so a derived calendar can replace the getter and setter while the bindable
            // property and its callback stay the same.
            get => (DateTime?)GetValue(SelectedDateProperty);
            // Stores midnight of the given day, so 14:30 on a day is stored as 00:00 of that day.
            // Assigning another time of the same day then equals the stored value and raises no
            // change.
            set => SetValue(SelectedDateProperty, value?.Date);
        }

        /// <summary>
        /// Days before it are shown disabled. Null: no lower limit.
        /// </summary>
        public static readonly BindableProperty MinDateProperty =
            BindableProperty.Create(nameof(MinDate), typeof(DateTime?), typeof(Calendar), null,
                propertyChanged: (b, o, n) => ((Calendar)b).ChangeCalendar(CalendarChanges.MaxMin));

        /// <summary>
        /// MinDate and MaxDate are stored with whatever time of day they are given; unlike
        /// SelectedDate, nothing here truncates them. Both run the MaxMin refresh.
        /// </summary>
        public DateTime? MinDate
        {
            get => (DateTime?)GetValue(MinDateProperty);
            set => SetValue(MinDateProperty, value);
        }

        /// <summary>
        /// Days after it are shown disabled. Null: no upper limit.
        /// </summary>
        public static readonly BindableProperty MaxDateProperty =
            BindableProperty.Create(nameof(MaxDate), typeof(DateTime?), typeof(Calendar), null,
                propertyChanged: (b, o, n) => ((Calendar)b).ChangeCalendar(CalendarChanges.MaxMin));

        public DateTime? MaxDate
        {
            get => (DateTime?)GetValue(MaxDateProperty);
            set => SetValue(MaxDateProperty, value);
        }

        /// <summary>
        /// First month (Month view) and year (Year view) that can be picked. Left at its default
        /// (<see cref="DateTime.MinValue"/>): no lower limit.
        /// </summary>
        public static readonly BindableProperty MonthYearMinDateProperty =
            BindableProperty.Create(nameof(MonthYearMinDate), typeof(DateTime), typeof(Calendar), DateTime.MinValue,
                propertyChanged: (b, o, n) => ((Calendar)b).ChangeCalendar(CalendarChanges.MaxMin));

        public DateTime MonthYearMinDate
        {
            get => (DateTime)GetValue(MonthYearMinDateProperty);
            set => SetValue(MonthYearMinDateProperty, value);
        }

        /// <summary>
        /// Last month (Month view) and year (Year view) that can be picked. Left unset
        /// (<see cref="DateTime.MinValue"/>) or at <see cref="DateTime.MaxValue"/>: no upper limit.
        /// </summary>
        public static readonly BindableProperty MonthYearMaxDateProperty =
            BindableProperty.Create(nameof(MonthYearMaxDate), typeof(DateTime), typeof(Calendar), DateTime.MaxValue,
                propertyChanged: (b, o, n) => ((Calendar)b).ChangeCalendar(CalendarChanges.MaxMin));

        /// <summary>
        /// Changing either month and year limit runs the same MaxMin refresh as the day limits.
        /// </summary>
        public DateTime MonthYearMaxDate
        {
            get => (DateTime)GetValue(MonthYearMaxDateProperty);
            set => SetValue(MonthYearMaxDateProperty, value);
        }

        /// <summary>
        /// The weekday each row starts with.
        /// </summary>
        public static readonly BindableProperty StartDayProperty =
            BindableProperty.Create(nameof(StartDay), typeof(DayOfWeek), typeof(Calendar), DayOfWeek.Sunday,
                propertyChanged: (b, o, n) => ((Calendar)b).ChangeCalendar(CalendarChanges.StartDay));

        /// <summary>
        /// Any change calls ChangeCalendar(CalendarChanges.StartDay). The default is
        /// DayOfWeek.Sunday.
        /// </summary>
        public DayOfWeek StartDay
        {
            get => (DayOfWeek)GetValue(StartDayProperty);
            set => SetValue(StartDayProperty, value);
        }

        /// <summary>
        /// Normal shows the days of a month; Month the twelve months of a year; Year twelve years.
        /// </summary>
        public static readonly BindableProperty ViewTypeProperty =
            BindableProperty.Create(nameof(ViewType), typeof(DateTypeEnum), typeof(Calendar), DateTypeEnum.Normal,
                propertyChanged: (b, o, n) => ((Calendar)b).ShowView());

        /// <summary>
        /// Calls ShowView, as EnableTitleMonthYearView, WeekdaysShow and ShowNumberOfWeek also do,
        /// so any of the four makes the current view be shown again.
        /// </summary>
        public DateTypeEnum ViewType
        {
            get => (DateTypeEnum)GetValue(ViewTypeProperty);
            set => SetValue(ViewTypeProperty, value);
        }

        /// <summary>
        /// Days shown their own way (colours, font, background pattern); a special date that is not
        /// <see cref="SpecialDate.Selectable"/> is shown disabled.
        /// </summary>
        public static readonly BindableProperty SpecialDatesProperty =
            BindableProperty.Create(nameof(SpecialDates), typeof(List<SpecialDate>), typeof(Calendar), null,
                propertyChanged: (b, o, n) => ((Calendar)b).ChangeCalendar(CalendarChanges.MaxMin));

        /// <summary>
        /// The callback runs only when a different list is assigned. Adding to or removing from the
        /// current list, or assigning the same list again, refreshes nothing, so a new list has to
        /// be assigned after editing.
        /// </summary>
        public List<SpecialDate> SpecialDates
        {
            get => (List<SpecialDate>)GetValue(SpecialDatesProperty);
            set => SetValue(SpecialDatesProperty, value);
        }

        /// <summary>
        /// Whether a pickable window ends some time after today. The plain calendar only keeps the
        /// value; calendars built on it (the holidays and travels calendars) declare their own
        /// property and apply it.
        /// </summary>
        public static readonly BindableProperty MaxDateAvalaibleProperty =
            BindableProperty.Create(nameof(MaxDateAvalaible), typeof(bool), typeof(Calendar), false);

        public bool MaxDateAvalaible
        {
            get => (bool)GetValue(MaxDateAvalaibleProperty);
            set => SetValue(MaxDateAvalaibleProperty, value);
        }

        #endregion

        #region Commands

        /// <summary>
        /// Run with the tapped day (a <see cref="DateTime"/>).
        /// </summary>
        public static readonly BindableProperty DateCommandProperty =
            BindableProperty.Create(nameof(DateCommand), typeof(ICommand), typeof(Calendar), null);

        /// <summary>
        /// None of the three commands has a callback, so assigning one starts no refresh.
        /// </summary>
        public ICommand DateCommand
        {
            get => (ICommand)GetValue(DateCommandProperty);
            set => SetValue(DateCommandProperty, value);
        }

        /// <summary>
        /// Run in the Month view with the first day of the tapped month.
        /// </summary>
        public static readonly BindableProperty MonthButtonCommandProperty =
            BindableProperty.Create(nameof(MonthButtonCommand), typeof(ICommand), typeof(Calendar), null);

        public ICommand MonthButtonCommand
        {
            get => (ICommand)GetValue(MonthButtonCommandProperty);
            set => SetValue(MonthButtonCommandProperty, value);
        }

        /// <summary>
        /// Run in the Year view with the first of January of the tapped year.
        /// </summary>
        public static readonly BindableProperty YearButtonCommandProperty =
            BindableProperty.Create(nameof(YearButtonCommand), typeof(ICommand), typeof(Calendar), null);

        public ICommand YearButtonCommand
        {
            get => (ICommand)GetValue(YearButtonCommandProperty);
            set => SetValue(YearButtonCommandProperty, value);
        }

        #endregion

        #region Layout

        /// <summary>
        /// A line above every week row. Changing it rebuilds the day buttons.
        /// </summary>
        public static readonly BindableProperty ShowWeekSeparatorProperty =
            BindableProperty.Create(nameof(ShowWeekSeparator), typeof(bool), typeof(Calendar), false,
                propertyChanged: (b, o, n) => ((Calendar)b).RebuildDays());

        public bool ShowWeekSeparator
        {
            get => (bool)GetValue(ShowWeekSeparatorProperty);
            set => SetValue(ShowWeekSeparatorProperty, value);
        }

        /// <summary>
        /// Recolours the existing separator views in place through the separators list, without
        /// rebuilding the days; n is the new colour.
        /// </summary>
        public static readonly BindableProperty WeekSeparatorColorProperty =
            BindableProperty.Create(nameof(WeekSeparatorColor), typeof(Color), typeof(Calendar), Color.FromHex("#dddddd"),
                propertyChanged: (b, o, n) => ((Calendar)b).separators.ForEach(s => s.Color = (Color)n));

        public Color WeekSeparatorColor
        {
            get => (Color)GetValue(WeekSeparatorColorProperty);
            set => SetValue(WeekSeparatorColorProperty, value);
        }

        /// <summary>
        /// The Month and Year views show a title: the year, or the range of years.
        /// </summary>
        public static readonly BindableProperty EnableTitleMonthYearViewProperty =
            BindableProperty.Create(nameof(EnableTitleMonthYearView), typeof(bool), typeof(Calendar), false,
                propertyChanged: (b, o, n) => ((Calendar)b).ShowView());

        public bool EnableTitleMonthYearView
        {
            get => (bool)GetValue(EnableTitleMonthYearViewProperty);
            set => SetValue(EnableTitleMonthYearViewProperty, value);
        }

        /// <summary>
        /// Tapping a month in the Month view opens that month in the Normal view, and tapping a
        /// year in the Year view opens the Month view of that year. When false the view stays and
        /// only the command runs.
        /// </summary>
        public static readonly BindableProperty NavigateToMonthInMonthYearViewProperty =
            BindableProperty.Create(nameof(NavigateToMonthInMonthYearView), typeof(bool), typeof(Calendar), true);

        /// <summary>
        /// With no callback, changing it does nothing at once.
        /// </summary>
        public bool NavigateToMonthInMonthYearView
        {
            get => (bool)GetValue(NavigateToMonthInMonthYearViewProperty);
            set => SetValue(NavigateToMonthInMonthYearViewProperty, value);
        }

        /// <summary>
        /// The row of weekday names above the days.
        /// </summary>
        public static readonly BindableProperty WeekdaysShowProperty =
            BindableProperty.Create(nameof(WeekdaysShow), typeof(bool), typeof(Calendar), true,
                propertyChanged: (b, o, n) => ((Calendar)b).ShowView());

        public bool WeekdaysShow
        {
            get => (bool)GetValue(WeekdaysShowProperty);
            set => SetValue(WeekdaysShowProperty, value);
        }

        /// <summary>
        /// A column with the week of the year before every week row.
        /// </summary>
        public static readonly BindableProperty ShowNumberOfWeekProperty =
            BindableProperty.Create(nameof(ShowNumberOfWeek), typeof(bool), typeof(Calendar), false,
                propertyChanged: (b, o, n) => ((Calendar)b).ShowView());

        public bool ShowNumberOfWeek
        {
            get => (bool)GetValue(ShowNumberOfWeekProperty);
            set => SetValue(ShowNumberOfWeekProperty, value);
        }

        /// <summary>
        /// Applied directly to the weekNumbers view without any rebuild. The Transparent default
        /// shows whatever lies behind it.
        /// </summary>
        public static readonly BindableProperty NumberOfWeekBackgroundColorProperty =
            BindableProperty.Create(nameof(NumberOfWeekBackgroundColor), typeof(Color), typeof(Calendar), Color.Transparent,
                propertyChanged: (b, o, n) => ((Calendar)b).weekNumbers.BackgroundColor = (Color)n);

        public Color NumberOfWeekBackgroundColor
        {
            get => (Color)GetValue(NumberOfWeekBackgroundColorProperty);
            set => SetValue(NumberOfWeekBackgroundColorProperty, value);
        }

        /// <summary>
        /// Border of every day button.
        /// </summary>
        public static readonly BindableProperty BorderWidthProperty =
            BindableProperty.Create(nameof(BorderWidth), typeof(double), typeof(Calendar), 1d,
                propertyChanged: (b, o, n) => ((Calendar)b).ChangeCalendar(CalendarChanges.MaxMin));

        /// <summary>
        /// Declared directly instead of through DayStyle, but with the same MaxMin refresh as the
        /// day-style properties.
        /// </summary>
        public double BorderWidth
        {
            get => (double)GetValue(BorderWidthProperty);
            set => SetValue(BorderWidthProperty, value);
        }

        /// <summary>
        /// Frame around the whole grid of days, drawn in <see cref="BorderColor"/>.
        /// </summary>
        public static readonly BindableProperty OuterBorderWidthProperty =
            BindableProperty.Create(nameof(OuterBorderWidth), typeof(double), typeof(Calendar), 1d,
                propertyChanged: (b, o, n) => ((Calendar)b).ApplyOuterBorder());

        /// <summary>
        /// Calls only ApplyOuterBorder; the days are not refreshed.
        /// </summary>
        public double OuterBorderWidth
        {
            get => (double)GetValue(OuterBorderWidthProperty);
            set => SetValue(OuterBorderWidthProperty, value);
        }

        public static readonly BindableProperty BorderColorProperty =
            BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(Calendar), Color.FromHex("#dddddd"),
                propertyChanged: (b, o, n) =>
                {
                    // BorderColor needs two refreshes: ApplyOuterBorder, which OuterBorderWidth
                    // also uses, and then the MaxMin refresh that the day properties use.
                    var calendar = (Calendar)b;
                    calendar.ApplyOuterBorder();
                    calendar.ChangeCalendar(CalendarChanges.MaxMin);
                });

        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        /// <summary>
        /// Space between the weekday names and the first week.
        /// </summary>
        public static readonly BindableProperty WeekdaysSeparationProperty =
            BindableProperty.Create(nameof(WeekdaysSeparation), typeof(double), typeof(Calendar), 0d,
                propertyChanged: (b, o, n) => ((Calendar)b).weekdays.Margin = new Thickness(0, 0, 0, (double)n));

        /// <summary>
        /// A value of 8 gives the weekday row the margin Thickness(0, 0, 0, 8). The other three
        /// sides are reset to 0 on every change.
        /// </summary>
        public double WeekdaysSeparation
        {
            get => (double)GetValue(WeekdaysSeparationProperty);
            set => SetValue(WeekdaysSeparationProperty, value);
        }

        /// <summary>
        /// Height of a day button as a share of its width (1: square).
        /// </summary>
        public static readonly BindableProperty DatesAspectRatioProperty =
            BindableProperty.Create(nameof(DatesAspectRatio), typeof(double), typeof(Calendar), 1d);

        /// <summary>
        /// Has no callback, so changing it starts no refresh here. A ratio of 0.5 on days 40 wide
        /// asks for days 20 high.
        /// </summary>
        public double DatesAspectRatio
        {
            get => (double)GetValue(DatesAspectRatioProperty);
            set => SetValue(DatesAspectRatioProperty, value);
        }

        #endregion

        #region Weekdays

        /// <summary>
        /// Weekday colour and weekday font size both refresh through UpdateWeekdays.
        /// </summary>
        public static readonly BindableProperty WeekdaysTextColorProperty =
            BindableProperty.Create(nameof(WeekdaysTextColor), typeof(Color), typeof(Calendar), Color.FromHex("#aaaaaa"),
                propertyChanged: (b, o, n) => ((Calendar)b).UpdateWeekdays());

        public Color WeekdaysTextColor
        {
            get => (Color)GetValue(WeekdaysTextColorProperty);
            set => SetValue(WeekdaysTextColorProperty, value);
        }

        public static readonly BindableProperty WeekdaysFontSizeProperty =
            BindableProperty.Create(nameof(WeekdaysFontSize), typeof(double), typeof(Calendar), 12d,
                propertyChanged: (b, o, n) => ((Calendar)b).UpdateWeekdays());

        public double WeekdaysFontSize
        {
            get => (double)GetValue(WeekdaysFontSizeProperty);
            set => SetValue(WeekdaysFontSizeProperty, value);
        }

        /// <summary>
        /// Writes the matching point size into WeekdaysFontSize, whose own callback then runs
        /// UpdateWeekdays. The NamedSize.Default default never fires this callback, so
        /// WeekdaysFontSize stays 12 until a named size is set.
        /// </summary>
        public static readonly BindableProperty WeekdaysFontNamedSizeProperty =
            BindableProperty.Create(nameof(WeekdaysFontNamedSize), typeof(NamedSize), typeof(Calendar), NamedSize.Default,
                propertyChanged: (b, o, n) => ((Calendar)b).WeekdaysFontSize = NamedToSize((NamedSize)n));

        public NamedSize WeekdaysFontNamedSize
        {
            get => (NamedSize)GetValue(WeekdaysFontNamedSizeProperty);
            set => SetValue(WeekdaysFontNamedSizeProperty, value);
        }

        #endregion

        #region Days

        /// <summary>
        /// All DayStyle properties share one refresh, ChangeCalendar(MaxMin). Each assignment runs
        /// it separately, so setting four of them in code refreshes four times.
        /// </summary>
        public static readonly BindableProperty DatesTextColorProperty = DayStyle(nameof(DatesTextColor), typeof(Color), Color.Black);

        public Color DatesTextColor
        {
            get => (Color)GetValue(DatesTextColorProperty);
            set => SetValue(DatesTextColorProperty, value);
        }

        /// <summary>
        /// Text colour of days already past; <see cref="Color.Default"/>: same as the other days.
        /// </summary>
        public static readonly BindableProperty DatesTextColorOldProperty = DayStyle(nameof(DatesTextColorOld), typeof(Color), Color.Default);

        public Color DatesTextColorOld
        {
            get => (Color)GetValue(DatesTextColorOldProperty);
            set => SetValue(DatesTextColorOldProperty, value);
        }

        /// <summary>
        /// Text colour of bank holidays (applied by the calendars that know them).
        /// </summary>
        public static readonly BindableProperty FestiveDatesTextColorProperty =
            BindableProperty.Create(nameof(FestiveDatesTextColor), typeof(Color), typeof(Calendar), Color.Red);

        /// <summary>
        /// Declared without DayStyle, so changing it starts no refresh here.
        /// </summary>
        public Color FestiveDatesTextColor
        {
            get => (Color)GetValue(FestiveDatesTextColorProperty);
            set => SetValue(FestiveDatesTextColorProperty, value);
        }

        /// <summary>
        /// Each OutsideMonth property is a separate value. Setting DatesTextColor leaves
        /// DatesTextColorOutsideMonth at its own default.
        /// </summary>
        public static readonly BindableProperty DatesTextColorOutsideMonthProperty = DayStyle(nameof(DatesTextColorOutsideMonth), typeof(Color), Color.FromHex("#aaaaaa"));

        public Color DatesTextColorOutsideMonth
        {
            get => (Color)GetValue(DatesTextColorOutsideMonthProperty);
            set => SetValue(DatesTextColorOutsideMonthProperty, value);
        }

        /// <summary>
        /// Both background defaults are white, and the font defaults match too, so with the
        /// defaults the two kinds of day differ only in text colour.
        /// </summary>
        public static readonly BindableProperty DatesBackgroundColorProperty = DayStyle(nameof(DatesBackgroundColor), typeof(Color), Color.White);

        public Color DatesBackgroundColor
        {
            get => (Color)GetValue(DatesBackgroundColorProperty);
            set => SetValue(DatesBackgroundColorProperty, value);
        }

        public static readonly BindableProperty DatesBackgroundColorOutsideMonthProperty = DayStyle(nameof(DatesBackgroundColorOutsideMonth), typeof(Color), Color.White);

        public Color DatesBackgroundColorOutsideMonth
        {
            get => (Color)GetValue(DatesBackgroundColorOutsideMonthProperty);
            set => SetValue(DatesBackgroundColorOutsideMonthProperty, value);
        }

        public static readonly BindableProperty DatesFontAttributesProperty = DayStyle(nameof(DatesFontAttributes), typeof(FontAttributes), FontAttributes.None);

        public FontAttributes DatesFontAttributes
        {
            get => (FontAttributes)GetValue(DatesFontAttributesProperty);
            set => SetValue(DatesFontAttributesProperty, value);
        }

        public static readonly BindableProperty DatesFontAttributesOutsideMonthProperty = DayStyle(nameof(DatesFontAttributesOutsideMonth), typeof(FontAttributes), FontAttributes.None);

        public FontAttributes DatesFontAttributesOutsideMonth
        {
            get => (FontAttributes)GetValue(DatesFontAttributesOutsideMonthProperty);
            set => SetValue(DatesFontAttributesOutsideMonthProperty, value);
        }

        public static readonly BindableProperty DatesFontFamilyProperty = DayStyle(nameof(DatesFontFamily), typeof(string), null);

        public string DatesFontFamily
        {
            get => (string)GetValue(DatesFontFamilyProperty);
            set => SetValue(DatesFontFamilyProperty, value);
        }

        public static readonly BindableProperty DatesFontFamilyOutsideMonthProperty = DayStyle(nameof(DatesFontFamilyOutsideMonth), typeof(string), null);

        public string DatesFontFamilyOutsideMonth
        {
            get => (string)GetValue(DatesFontFamilyOutsideMonthProperty);
            set => SetValue(DatesFontFamilyOutsideMonthProperty, value);
        }

        /// <summary>
        /// 14 holds as long as no named size is set; DatesFontNamedSize writes over it.
        /// </summary>
        public static readonly BindableProperty DatesFontSizeProperty = DayStyle(nameof(DatesFontSize), typeof(double), 14d);

        public double DatesFontSize
        {
            get => (double)GetValue(DatesFontSizeProperty);
            set => SetValue(DatesFontSizeProperty, value);
        }

        /// <summary>
        /// Sets DatesFontSize to the platform size of a Button at that named size, and
        /// DatesFontSize's DayStyle callback then refreshes the days. A later direct DatesFontSize
        /// assignment wins, while this property keeps its old named value.
        /// </summary>
        public static readonly BindableProperty DatesFontNamedSizeProperty =
            BindableProperty.Create(nameof(DatesFontNamedSize), typeof(NamedSize), typeof(Calendar), NamedSize.Default,
                propertyChanged: (b, o, n) => ((Calendar)b).DatesFontSize = NamedToSize((NamedSize)n));

        public NamedSize DatesFontNamedSize
        {
            get => (NamedSize)GetValue(DatesFontNamedSizeProperty);
            set => SetValue(DatesFontNamedSizeProperty, value);
        }

        #endregion

        #region Selected day

        /// <summary>
        /// <see cref="Color.Default"/>: the text keeps the day's own colour.
        /// </summary>
        public static readonly BindableProperty SelectedTextColorProperty = DayStyle(nameof(SelectedTextColor), typeof(Color), Color.Default);

        public Color SelectedTextColor
        {
            get => (Color)GetValue(SelectedTextColorProperty);
            set => SetValue(SelectedTextColorProperty, value);
        }

        /// <summary>
        /// Handled by ChangeSelectedBorderColor instead of the MaxMin refresh, which receives the
        /// new colour first and then the old one.
        /// </summary>
        public static readonly BindableProperty SelectedBorderColorProperty =
            BindableProperty.Create(nameof(SelectedBorderColor), typeof(Color), typeof(Calendar), Color.FromHex("#c82727"),
                propertyChanged: (b, o, n) => ((Calendar)b).ChangeSelectedBorderColor((Color)n, (Color)o));

        public Color SelectedBorderColor
        {
            get => (Color)GetValue(SelectedBorderColorProperty);
            set => SetValue(SelectedBorderColorProperty, value);
        }

        /// <summary>
        /// <see cref="Color.Default"/>: the background keeps the day's own colour.
        /// </summary>
        public static readonly BindableProperty SelectedBackgroundColorProperty =
            BindableProperty.Create(nameof(SelectedBackgroundColor), typeof(Color), typeof(Calendar), Color.Default,
                propertyChanged: (b, o, n) => ((Calendar)b).ChangeSelectedBackgroundColor((Color)n, (Color)o));

        /// <summary>
        /// Like SelectedBorderColor, handled by its own method with the new colour and then the old
        /// one.
        /// </summary>
        public Color SelectedBackgroundColor
        {
            get => (Color)GetValue(SelectedBackgroundColorProperty);
            set => SetValue(SelectedBackgroundColorProperty, value);
        }

        /// <summary>
        /// 2 by default, against 1 for BorderWidth; it goes through DayStyle like the other
        /// selected-day values.
        /// </summary>
        public static readonly BindableProperty SelectedBorderWidthProperty = DayStyle(nameof(SelectedBorderWidth), typeof(double), 2d);

        public double SelectedBorderWidth
        {
            get => (double)GetValue(SelectedBorderWidthProperty);
            set => SetValue(SelectedBorderWidthProperty, value);
        }

        /// <summary>
        /// <see cref="FontAttributes.None"/>: the day keeps its own attributes.
        /// </summary>
        public static readonly BindableProperty SelectedFontAttributesProperty = DayStyle(nameof(SelectedFontAttributes), typeof(FontAttributes), FontAttributes.None);

        public FontAttributes SelectedFontAttributes
        {
            get => (FontAttributes)GetValue(SelectedFontAttributesProperty);
            set => SetValue(SelectedFontAttributesProperty, value);
        }

        /// <summary>
        /// Null or empty: the day keeps its own font.
        /// </summary>
        public static readonly BindableProperty SelectedFontFamilyProperty = DayStyle(nameof(SelectedFontFamily), typeof(string), null);

        public string SelectedFontFamily
        {
            get => (string)GetValue(SelectedFontFamilyProperty);
            set => SetValue(SelectedFontFamilyProperty, value);
        }

        /// <summary>
        /// The default equals that of DatesFontSize, so selection does not change the text size
        /// until this or SelectedFontNamedSize is set.
        /// </summary>
        public static readonly BindableProperty SelectedFontSizeProperty = DayStyle(nameof(SelectedFontSize), typeof(double), 14d);

        public double SelectedFontSize
        {
            get => (double)GetValue(SelectedFontSizeProperty);
            set => SetValue(SelectedFontSizeProperty, value);
        }

        /// <summary>
        /// Uses the same named-size path as the other groups: it writes SelectedFontSize, whose
        /// DayStyle callback refreshes the days.
        /// </summary>
        public static readonly BindableProperty SelectedFontNamedSizeProperty =
            BindableProperty.Create(nameof(SelectedFontNamedSize), typeof(NamedSize), typeof(Calendar), NamedSize.Default,
                propertyChanged: (b, o, n) => ((Calendar)b).SelectedFontSize = NamedToSize((NamedSize)n));

        public NamedSize SelectedFontNamedSize
        {
            get => (NamedSize)GetValue(SelectedFontNamedSizeProperty);
            set => SetValue(SelectedFontNamedSizeProperty, value);
        }

        /// <summary>
        /// Colours of a day picked as both the first and the last of a range. The plain calendar
        /// picks single days and only keeps them; range calendars built on it apply them.
        /// </summary>
        public static readonly BindableProperty DoubleSelectedBorderColorProperty =
            BindableProperty.Create(nameof(DoubleSelectedBorderColor), typeof(Color), typeof(Calendar), Color.Transparent);

        public Color DoubleSelectedBorderColor
        {
            get => (Color)GetValue(DoubleSelectedBorderColorProperty);
            set => SetValue(DoubleSelectedBorderColorProperty, value);
        }

        public static readonly BindableProperty DoubleSelectedBackgroundColorProperty =
            BindableProperty.Create(nameof(DoubleSelectedBackgroundColor), typeof(Color), typeof(Calendar), Color.Transparent);

        public Color DoubleSelectedBackgroundColor
        {
            get => (Color)GetValue(DoubleSelectedBackgroundColorProperty);
            set => SetValue(DoubleSelectedBackgroundColorProperty, value);
        }

        #endregion

        #region Disabled day

        /// <summary>
        /// Every Disabled property goes through DayStyle, so each change runs the same MaxMin
        /// refresh as the other day styles.
        /// </summary>
        public static readonly BindableProperty DisabledBackgroundColorProperty = DayStyle(nameof(DisabledBackgroundColor), typeof(Color), Color.FromHex("#f4f4f4"));

        public Color DisabledBackgroundColor
        {
            get => (Color)GetValue(DisabledBackgroundColorProperty);
            set => SetValue(DisabledBackgroundColorProperty, value);
        }

        public static readonly BindableProperty DisabledBorderColorProperty = DayStyle(nameof(DisabledBorderColor), typeof(Color), Color.FromHex("#cccccc"));

        public Color DisabledBorderColor
        {
            get => (Color)GetValue(DisabledBorderColorProperty);
            set => SetValue(DisabledBorderColorProperty, value);
        }

        public static readonly BindableProperty DisabledTextColorProperty = DayStyle(nameof(DisabledTextColor), typeof(Color), Color.FromHex("#cccccc"));

        public Color DisabledTextColor
        {
            get => (Color)GetValue(DisabledTextColorProperty);
            set => SetValue(DisabledTextColorProperty, value);
        }

        public static readonly BindableProperty DisabledFontAttributesProperty = DayStyle(nameof(DisabledFontAttributes), typeof(FontAttributes), FontAttributes.None);

        public FontAttributes DisabledFontAttributes
        {
            get => (FontAttributes)GetValue(DisabledFontAttributesProperty);
            set => SetValue(DisabledFontAttributesProperty, value);
        }

        /// <summary>
        /// Stays 14 until DisabledFontNamedSize writes a named size into it.
        /// </summary>
        public static readonly BindableProperty DisabledFontSizeProperty = DayStyle(nameof(DisabledFontSize), typeof(double), 14d);

        public double DisabledFontSize
        {
            get => (double)GetValue(DisabledFontSizeProperty);
            set => SetValue(DisabledFontSizeProperty, value);
        }

        public static readonly BindableProperty DisabledFontNamedSizeProperty =
            BindableProperty.Create(nameof(DisabledFontNamedSize), typeof(NamedSize), typeof(Calendar), NamedSize.Default,
                propertyChanged: (b, o, n) => ((Calendar)b).DisabledFontSize = NamedToSize((NamedSize)n));

        public NamedSize DisabledFontNamedSize
        {
            get => (NamedSize)GetValue(DisabledFontNamedSizeProperty);
            set => SetValue(DisabledFontNamedSizeProperty, value);
        }

        #endregion

        #region Month and year views

        /// <summary>
        /// MonthYearStyle properties refresh only through FillMonthYearButtons and leave the day
        /// grid alone.
        /// </summary>
        public static readonly BindableProperty MonthYearDatesBackgroundColorProperty = MonthYearStyle(nameof(MonthYearDatesBackgroundColor), typeof(Color), Color.White);

        public Color MonthYearDatesBackgroundColor
        {
            get => (Color)GetValue(MonthYearDatesBackgroundColorProperty);
            set => SetValue(MonthYearDatesBackgroundColorProperty, value);
        }

        /// <summary>
        /// Each MonthYearStyle assignment refills the buttons separately, so setting colour,
        /// attributes and size in code refills three times.
        /// </summary>
        public static readonly BindableProperty MonthYearDatesTextColorProperty = MonthYearStyle(nameof(MonthYearDatesTextColor), typeof(Color), Color.Black);

        public Color MonthYearDatesTextColor
        {
            get => (Color)GetValue(MonthYearDatesTextColorProperty);
            set => SetValue(MonthYearDatesTextColorProperty, value);
        }

        public static readonly BindableProperty MonthYearDatesDisabledTextColorProperty = MonthYearStyle(nameof(MonthYearDatesDisabledTextColor), typeof(Color), Color.FromHex("#cccccc"));

        public Color MonthYearDatesDisabledTextColor
        {
            get => (Color)GetValue(MonthYearDatesDisabledTextColorProperty);
            set => SetValue(MonthYearDatesDisabledTextColorProperty, value);
        }

        public static readonly BindableProperty MonthYearDatesFontAttributesProperty = MonthYearStyle(nameof(MonthYearDatesFontAttributes), typeof(FontAttributes), FontAttributes.None);

        public FontAttributes MonthYearDatesFontAttributes
        {
            get => (FontAttributes)GetValue(MonthYearDatesFontAttributesProperty);
            set => SetValue(MonthYearDatesFontAttributesProperty, value);
        }

        /// <summary>
        /// 18 by default, against 14 for the days.
        /// </summary>
        public static readonly BindableProperty MonthYearDatesFontSizeProperty = MonthYearStyle(nameof(MonthYearDatesFontSize), typeof(double), 18d);

        public double MonthYearDatesFontSize
        {
            get => (double)GetValue(MonthYearDatesFontSizeProperty);
            set => SetValue(MonthYearDatesFontSizeProperty, value);
        }

        /// <summary>
        /// Writes MonthYearDatesFontSize, whose MonthYearStyle callback then refills the month and
        /// year buttons.
        /// </summary>
        public static readonly BindableProperty MonthYearDatesFontNamedSizeProperty =
            BindableProperty.Create(nameof(MonthYearDatesFontNamedSize), typeof(NamedSize), typeof(Calendar), NamedSize.Default,
                propertyChanged: (b, o, n) => ((Calendar)b).MonthYearDatesFontSize = NamedToSize((NamedSize)n));

        public NamedSize MonthYearDatesFontNamedSize
        {
            get => (NamedSize)GetValue(MonthYearDatesFontNamedSizeProperty);
            set => SetValue(MonthYearDatesFontNamedSizeProperty, value);
        }

        #endregion

        /// <summary>
        /// A property of how days look: changing it re-styles the days.
        /// </summary>
        private static BindableProperty DayStyle(string name, Type type, object defaultValue) =>
            BindableProperty.Create(name, type, typeof(Calendar), defaultValue,
                propertyChanged: (b, o, n) => ((Calendar)b).ChangeCalendar(CalendarChanges.MaxMin));

        /// <summary>
        /// A property of how months and years look: changing it re-styles them.
        /// </summary>
        private static BindableProperty MonthYearStyle(string name, Type type, object defaultValue) =>
            BindableProperty.Create(name, type, typeof(Calendar), defaultValue,
                propertyChanged: (b, o, n) => ((Calendar)b).FillMonthYearButtons());

        /// <summary>
        /// Every named size is resolved as for a Button, whatever element shows the text.
        /// Device.GetNamedSize gives a size that depends on the platform, so the same NamedSize can
        /// give different numbers on each platform.
        /// </summary>
        private static double NamedToSize(NamedSize size) => Device.GetNamedSize(size, typeof(Button));
    }
}
