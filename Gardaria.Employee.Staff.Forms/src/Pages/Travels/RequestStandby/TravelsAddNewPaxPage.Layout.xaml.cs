/*
 * Builds the layout in code for a page that adds a new passenger. A scroll view holds an adult or
 * non-adult selector, name, surname and document entries, a birthdate picker and an age readout,
 * and a save button sits below it. Controls bind by property name to the page's binding context,
 * so visibility, enablement and styles follow view-model values such as IsAdultSelected and
 * IsSaveButtonEnabled. Resource lookups check the page dictionary, merged with TravelsStyle,
 * before the application's, so InitializeComponent sets Resources first.
 */
using System;
using System.Collections.Generic;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Forms.Controls.Reporting.Common;
using Gardaria.Employee.Staff.Forms.Extensions;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Gardaria.Employee.Staff.Forms.Styles;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby
{
    public partial class TravelsAddNewPaxPage : BaseStaffPage
    {
        private ScrollView ScrollViewVerticalNewPax;
        private BaseEntryWithErrorControl nameEntry;
        private BaseEntryWithErrorControl surnameEntry;
        private BaseEntryWithErrorControl documentEntry;
        private StackLayout StackBirthday;
        private DatePickerWithYellowLine BirthdateDatePickerWithYellowLineControl;
        private Label PlaceHolderLabel;
        private Label LabelAgeString;

        private void InitializeComponent()
        {
            Resources = new ResourceDictionary { MergedWith = typeof(TravelsStyle) };
            BackgroundColor = GetResource<Color>("White");
            Title = Translate("Travels_Add_New_Pax_Title");

            var typeGrid = new Grid { ColumnSpacing = 20d, RowSpacing = 0d };
            typeGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(3, GridUnitType.Star) });
            typeGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            typeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            typeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            typeGrid.Children.Add(CreateTypeFrame("Travels_Add_New_Pax_Adult", true), 0, 0);
            typeGrid.Children.Add(CreateTypeDescription("Travels_Add_New_Pax_Adult_Desc"), 0, 1);
            typeGrid.Children.Add(CreateTypeFrame("Travels_Add_New_Pax_NotAdult", false), 1, 0);
            typeGrid.Children.Add(CreateTypeDescription("Travels_Add_New_Pax_NotAdult_Desc"), 1, 1);

            nameEntry = CreateEntry("Name", EntryType.Name, Keyboard.Text, "Travels_Add_New_Pax_Name");
            surnameEntry = CreateEntry("Surname", EntryType.Name, Keyboard.Text, "Travels_Add_New_Pax_Surname");
            documentEntry = CreateEntry("IdDocument", EntryType.Document, Keyboard.Default, "Travels_Add_New_Pax_Document");

            BirthdateDatePickerWithYellowLineControl = new DatePickerWithYellowLine
            {
                PlaceholderPicker = Translate("Travels_Add_New_Pax_Birthday"),
                PlaceholderColor = GetResource<Color>("Grey")
            };
            BirthdateDatePickerWithYellowLineControl.SetValue(DatePickerWithYellowLine.IsPickerFocusedProperty, false);
            BirthdateDatePickerWithYellowLineControl.SetBinding(DatePickerWithYellowLine.ErrorTextProperty, "BirthdateError");
            BirthdateDatePickerWithYellowLineControl.SetBinding(DatePickerWithYellowLine.MinDateProperty, "BirthdateMinDateAvailable");
            BirthdateDatePickerWithYellowLineControl.SetBinding(DatePickerWithYellowLine.MaxDateProperty, "BirthdateMaxDateAvailable");
            BirthdateDatePickerWithYellowLineControl.DatePickerTextColor = GetResource<Color>("SectTitleColor");
            BirthdateDatePickerWithYellowLineControl.SetBinding(DatePickerWithYellowLine.DateProperty, "Birthdate", BindingMode.TwoWay);
            BirthdateDatePickerWithYellowLineControl.SetValue(DatePickerWithYellowLine.DateHorizontalTextAlignmentProperty, TextAlignment.Start);
            BirthdateDatePickerWithYellowLineControl.SetValue(DatePickerWithYellowLine.DateVerticalTextAlignmentProperty, TextAlignment.Center);
            BirthdateDatePickerWithYellowLineControl.HeightRequest = PlatformHeight(80d, 90d);

            StackBirthday = new StackLayout { Spacing = 0d };
            StackBirthday.SetBinding(IsVisibleProperty, new Binding("IsAdultSelected", converter: GetResource<IValueConverter>("BoolInverterConverter")));
            StackBirthday.Children.Add(BirthdateDatePickerWithYellowLineControl);

            PlaceHolderLabel = new Label
            {
                TextColor = GetResource<Color>("Grey"),
                VerticalOptions = LayoutOptions.Start,
                Text = Translate("Travels_Add_New_Pax_Age"),
                Style = GetResource<Style>("LabelTwelveLight")
            };

            LabelAgeString = new Label
            {
                TextColor = GetResource<Color>("Grey"),
                VerticalOptions = LayoutOptions.Start
            };
            LabelAgeString.SetBinding(Label.TextProperty, "AgeString");
            LabelAgeString.Style = GetResource<Style>("LabelSixteen");

            var ageLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            ageLayout.SetBinding(IsVisibleProperty, "IsCorrectFormatAndYoungSelected");
            ageLayout.Children.Add(PlaceHolderLabel);
            ageLayout.Children.Add(LabelAgeString);

            var formLayout = new StackLayout
            {
                Padding = new Thickness(6d),
                Margin = new Thickness(10d, 0d, 10d, 0d)
            };
            formLayout.Children.Add(typeGrid);
            formLayout.Children.Add(nameEntry);
            formLayout.Children.Add(surnameEntry);
            formLayout.Children.Add(documentEntry);
            formLayout.Children.Add(StackBirthday);
            formLayout.Children.Add(ageLayout);

            ScrollViewVerticalNewPax = new ScrollView
            {
                VerticalOptions = LayoutOptions.Start,
                Content = formLayout
            };

            var saveButton = new Button { HorizontalOptions = LayoutOptions.FillAndExpand };
            saveButton.SetBinding(IsEnabledProperty, "IsSaveButtonEnabled");
            saveButton.Text = Translate("Travels_Add_New_Pax_Save_Button");
            saveButton.SetBinding(Button.CommandProperty, "CmdSavePax");
            saveButton.FontSize = 17d;
            saveButton.FontAttributes = FontAttributes.Bold;
            AddStyleTrigger(saveButton, typeof(Button), "IsSaveButtonEnabled", "False", "ButtonIsDisabled");
            AddStyleTrigger(saveButton, typeof(Button), "IsSaveButtonEnabled", "True", "ButtonIsEnabled");

            var buttonLayout = new StackLayout { Margin = new Thickness(10d) };
            buttonLayout.Children.Add(saveButton);

            var rootLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0d
            };
            rootLayout.Children.Add(ScrollViewVerticalNewPax);
            rootLayout.Children.Add(buttonLayout);

            Content = rootLayout;
        }

        private ShadowFrame CreateTypeFrame(string textKey, bool isAdult)
        {
            // Each frame gets the selected style when IsAdultSelected matches its own choice, so
            // the two frames light up for opposite values.
            string selectedValue = isAdult ? "True" : "False";

            var frame = new ShadowFrame
            {
                WidthRequest = 60d,
                Style = GetResource<Style>("Frame_TypeNewPax"),
                HasShadow = false
            };

            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, "CmdIsAdultSelected");
            // Tapping passes this frame's bool to the command, which tells the view model which
            // type was picked.
            tap.CommandParameter = isAdult;
            frame.GestureRecognizers.Add(tap);

            AddStyleTrigger(frame, typeof(Frame), "IsAdultSelected", selectedValue, "Frame_TypeNewPax_Selected");

            var label = new ExLabel
            {
                Text = Translate(textKey),
                Style = GetResource<Style>("Label_On_Frame"),
                Margin = new Thickness(5d, 0d)
            };
            AddStyleTrigger(label, typeof(Label), "IsAdultSelected", selectedValue, "Label_On_Frame_Selected");

            frame.Content = label;
            return frame;
        }

        private ExLabel CreateTypeDescription(string textKey)
        {
            return new ExLabel
            {
                Text = Translate(textKey),
                Style = GetResource<Style>("LabelTwelve"),
                Margin = new Thickness(2d, 0d, 0d, 0d),
                TextColor = GetResource<Color>("GreyBlack")
            };
        }

        private BaseEntryWithErrorControl CreateEntry(string path, EntryType entryType, Keyboard keyboard, string placeholderKey)
        {
            var entry = new BaseEntryWithErrorControl();
            entry.SetValue(BaseEntryWithErrorControl.IsNextIconVisibleProperty, false);
            entry.SetValue(BaseEntryWithErrorControl.IsCheckIconVisibleProperty, false);
            entry.SetValue(BaseEntryWithErrorControl.IsPasswordIconVisibleProperty, false);
            // The two-way binding sends typed text back to the view-model property named by path,
            // such as "Name".
            entry.SetBinding(BaseEntryWithErrorControl.TextProperty, path, BindingMode.TwoWay);
            entry.SetValue(BaseEntryWithErrorControl.EntryTypeValueProperty, entryType);
            entry.SetValue(BaseEntryWithErrorControl.KeyboardTypeProperty, keyboard);
            entry.PlaceholderText = Translate(placeholderKey);
            entry.HeightRequest = PlatformHeight(80d, 100d);
            return entry;
        }

        /// <summary>
        /// Adds a DataTrigger that sets the element's Style to styleKey while the bound path equals
        /// value. Calling it once for "True" and once for "False", as for the save button, gives
        /// each state its own style.
        /// </summary>
        private void AddStyleTrigger(VisualElement element, Type targetType, string path, string value, string styleKey)
        {
            var trigger = new DataTrigger(targetType)
            {
                Binding = new Binding(path),
                Value = value
            };
            trigger.Setters.Add(new Setter
            {
                Property = StyleProperty,
                Value = GetResource<Style>(styleKey)
            });
            element.Triggers.Add(trigger);
        }

        /// <summary>
        /// Page resources take priority over application resources. A missing key throws
        /// KeyNotFoundException, and a value of the wrong type fails at the cast.
        /// </summary>
        private T GetResource<T>(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return (T)value;
            }

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return (T)value;
            }

            throw new KeyNotFoundException(key);
        }

        private static string Translate(string key)
        {
            // Resolves the text through the translate markup extension directly and passes it no
            // service provider.
            return (string)((IMarkupExtension)new StaffTranslateExtension { Text = key }).ProvideValue(null);
        }

        private static double PlatformHeight(double iOS, double android)
        {
            // Every platform except iOS gets the second value, so PlatformHeight(80, 100) gives 80
            // on iOS and 100 elsewhere.
            return Device.RuntimePlatform == Device.iOS ? iOS : android;
        }
    }
}
