/*
 * Builds the passenger page in code. A scroll view holds the beneficiaries list, the
 * other-passengers list, the contact entries and a spacer. The footer grid and the busy overlay
 * share the same grid cell, drawn above it. Each list's item template is loaded by a helper that
 * receives the chain of parents from the template up to the page. The continue button's style is
 * swapped by two data triggers on `IsContinueButtonEnabled`.
 */
using System.Collections.Generic;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.Forms.Controls;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Forms.Controls.Loading;
using Gardaria.Employee.Forms.Controls.Reporting.Common;
using Gardaria.Employee.Staff.Forms.Extensions;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Gardaria.Employee.Staff.Forms.Styles;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using GridView = Gardaria.Employee.Forms.Controls.GridView.GridView;
using ListView = Xamarin.Forms.ListView;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby
{
    public partial class TravelsPaxPage : BaseStaffPage
    {
        /// <summary>
        /// Set to the page itself as the first step of `InitializeComponent`.
        /// </summary>
        private TravelsPaxPage @this;
        private ScrollView ScrollViewVertical;
        /// <summary>
        /// Starts with `HeightRequest` 0 and a row height chosen per platform. With the iOS and
        /// Android values given, this is 110 on iOS and 120 on Android.
        /// </summary>
        private GridView BeneficiaryList;
        /// <summary>
        /// Created hidden; nothing in this layout makes it visible.
        /// </summary>
        private ExLabel LabelRemainderAddBeneficiaries;
        private GridView OtherPassengersList;
        /// <summary>
        /// Two-way bound to `ContactData.Phone`, with its error text taken from `PhoneError`. The
        /// email entry is disabled.
        /// </summary>
        private BaseEntryWithErrorControl phoneEntry;
        private BaseEntryWithErrorControl emailEntry;
        /// <summary>
        /// Its 65 height matches the footer grid, which sits at the bottom of the same cell. This
        /// keeps the last entry from ending up under the footer.
        /// </summary>
        private StackLayout StackMargin;

        /// <summary>
        /// Resources must be assigned before the first GetStaticResource call, because lookups read
        /// the page dictionary first.
        /// </summary>
        private void InitializeComponent()
        {
            @this = this;

            Resources = new ResourceDictionary { MergedWith = typeof(TravelsStyle) };
            BackgroundColor = GetStaticResource<Color>("GreyBackBeneficiaries");
            Title = Translate("Travels_Pax_Passengers");

            var cancelItem = new NavigationBarItem { Text = Translate("Dialog_CancelButton") };
            cancelItem.SetBinding(MenuItem.CommandProperty, new Binding("CmdGoMainTravels"));
            cancelItem.SetBinding(MenuItem.CommandParameterProperty, new Binding("Parent.Parent.BindingContext", source: this));
            NavigationBarItems.Add(cancelItem);

            var rootLayout = new StackLayout { Spacing = 0 };
            var mainGrid = new Grid { VerticalOptions = LayoutOptions.FillAndExpand };

            ScrollViewVertical = new ScrollView
            {
                BackgroundColor = GetStaticResource<Color>("GreyBackBeneficiaries"),
                Orientation = ScrollOrientation.Vertical,
                Padding = new Thickness(0)
            };

            var contentLayout = new StackLayout { Spacing = 0 };

            // Beneficiaries
            var whoTravelsLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = GetStaticResource<Color>("GreyBackBeneficiaries"),
                Spacing = 0
            };

            var whoTravelsLabel = new ExLabel
            {
                Style = GetStaticResource<Style>("LabelWhoTravel"),
                Margin = new Thickness(0, 18, 0, 10),
                Text = Translate("Travels_Who_Travel_Question")
            };
            whoTravelsLayout.Children.Add(whoTravelsLabel);

            BeneficiaryList = new GridView
            {
                IsGroupingEnabled = false,
                Margin = new Thickness(5),
                VerticalOptions = LayoutOptions.StartAndExpand,
                HeightRequest = 0
            };
            BeneficiaryList.SetBinding(ListView.ItemsSourceProperty, new Binding("Beneficiaries"));
            BeneficiaryList.IsPullToRefreshEnabled = true;
            BeneficiaryList.IsRefreshing = true;
            BeneficiaryList.SetValue(GridView.RowHeightTodoProperty, OnPlatformValue(110d, 120d));

            var beneficiaryTemplate = new DataTemplate();
            var beneficiaryTemplateLoader = new BeneficiaryTemplate
            {
                parentValues = new object[] { beneficiaryTemplate, BeneficiaryList, whoTravelsLayout, contentLayout, ScrollViewVertical, mainGrid, rootLayout, this },
                root = this
            };
            ((IDataTemplate)beneficiaryTemplate).LoadTemplate = beneficiaryTemplateLoader.LoadDataTemplate;
            BeneficiaryList.ItemTemplate = beneficiaryTemplate;
            whoTravelsLayout.Children.Add(BeneficiaryList);

            LabelRemainderAddBeneficiaries = new ExLabel
            {
                Style = GetStaticResource<Style>("LabelRemainder"),
                IsVisible = false,
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(20, 0, 20, 0),
                Text = Translate("Travels_Remainder_Add_Some_Beneficiaries")
            };
            whoTravelsLayout.Children.Add(LabelRemainderAddBeneficiaries);

            var separator = new BoxView
            {
                VerticalOptions = LayoutOptions.End,
                Style = GetStaticResource<Style>("Separator")
            };
            whoTravelsLayout.Children.Add(separator);
            contentLayout.Children.Add(whoTravelsLayout);

            // Other passengers
            var otherPassengersLayout = new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(0, 5, 0, 0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = GetStaticResource<Color>("White")
            };

            OtherPassengersList = new GridView
            {
                IsGroupingEnabled = false,
                Margin = new Thickness(5),
                VerticalOptions = LayoutOptions.Start,
                HeightRequest = 0
            };
            OtherPassengersList.SetBinding(ListView.ItemsSourceProperty, new Binding("OtherPassengers"));
            // The passenger cells find the page and this list by name, as x:Reference would.
            INameScope nameScope = new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("this", this);
            nameScope.RegisterName("OtherPassengersList", OtherPassengersList);
            OtherPassengersList.IsPullToRefreshEnabled = true;
            OtherPassengersList.IsRefreshing = true;
            OtherPassengersList.SetValue(GridView.RowHeightTodoProperty, OnPlatformValue(110d, 120d));

            var otherPassengerTemplate = new DataTemplate();
            var otherPassengerTemplateLoader = new OtherPassengerTemplate
            {
                parentValues = new object[] { otherPassengerTemplate, OtherPassengersList, otherPassengersLayout, contentLayout, ScrollViewVertical, mainGrid, rootLayout, this },
                root = this
            };
            ((IDataTemplate)otherPassengerTemplate).LoadTemplate = otherPassengerTemplateLoader.LoadDataTemplate;
            OtherPassengersList.ItemTemplate = otherPassengerTemplate;
            otherPassengersLayout.Children.Add(OtherPassengersList);
            contentLayout.Children.Add(otherPassengersLayout);

            var dashedLine = new DashedBorderFrame
            {
                Margin = new Thickness(10, 0),
                HeightRequest = 1,
                IsLine = true,
                Padding = new Thickness(0),
                BackgroundColor = Color.White,
                StrokeColor = GetStaticResource<Color>("Grey"),
                VerticalOptions = LayoutOptions.End
            };
            dashedLine.SetValue(DashedBorderFrame.LineWidthProperty, 1d);
            dashedLine.SetValue(DashedBorderFrame.LineDashPatternEndProperty, 2d);
            dashedLine.HorizontalOptions = LayoutOptions.FillAndExpand;
            dashedLine.HasShadow = false;
            dashedLine.SetValue(DashedBorderFrame.LineDashPatternStartProperty, OnPlatformValue(3d, 2d));
            contentLayout.Children.Add(dashedLine);

            // Contact data
            var contactDataLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(10, 15),
                Spacing = 0
            };

            var contactDataHeader = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 8,
                Margin = new Thickness(0, 0, 0, 20)
            };

            var contactDataImage = new SvgCachedImage { HeightRequest = 16 };
            contactDataImage.SetBinding(CachedImage.SourceProperty, new Binding(
                "PaxImageContactDataImage",
                converter: GetStaticResource<IValueConverter>("StaffStringToImageSourceConverter"),
                source: this));
            contactDataHeader.Children.Add(contactDataImage);

            var contactDataLabel = new ExLabel
            {
                Text = Translate("Travels_Pax_Contacts_Data"),
                Style = GetStaticResource<Style>("LabelSixteenMedium"),
                TextColor = GetStaticResource<Color>("SectTitleColor")
            };
            contactDataHeader.Children.Add(contactDataLabel);
            contactDataLayout.Children.Add(contactDataHeader);

            phoneEntry = new BaseEntryWithErrorControl { HeightRequest = 65 };
            phoneEntry.SetValue(BaseEntryWithErrorControl.IsNextIconVisibleProperty, false);
            phoneEntry.SetValue(BaseEntryWithErrorControl.IsCheckIconVisibleProperty, false);
            phoneEntry.SetValue(BaseEntryWithErrorControl.IsPasswordIconVisibleProperty, false);
            phoneEntry.SetValue(BaseEntryWithErrorControl.EntryTypeValueProperty, EntryType.Phone);
            phoneEntry.SetValue(BaseEntryWithErrorControl.KeyboardTypeProperty, Keyboard.Telephone);
            phoneEntry.SetBinding(BaseEntryWithErrorControl.TextProperty, new Binding("ContactData.Phone", BindingMode.TwoWay));
            phoneEntry.PlaceholderText = Translate("Travels_Mobile");
            phoneEntry.SetBinding(BaseEntryWithErrorControl.ErrorTextProperty, new Binding("PhoneError"));
            phoneEntry.Margin = OnPlatformValue(new Thickness(0, 0, 0, 10), new Thickness(0, 0, 0, 20));
            contactDataLayout.Children.Add(phoneEntry);

            emailEntry = new BaseEntryWithErrorControl { HeightRequest = 65 };
            emailEntry.SetValue(BaseEntryWithErrorControl.IsNextIconVisibleProperty, false);
            emailEntry.SetValue(BaseEntryWithErrorControl.IsCheckIconVisibleProperty, false);
            emailEntry.SetValue(BaseEntryWithErrorControl.IsPasswordIconVisibleProperty, false);
            emailEntry.IsEnabled = false;
            emailEntry.SetBinding(BaseEntryWithErrorControl.TextProperty, new Binding("ContactData.Email", BindingMode.TwoWay));
            emailEntry.PlaceholderText = Translate("Travels_Email");
            emailEntry.SetBinding(BaseEntryWithErrorControl.ErrorTextProperty, new Binding("EmailError"));
            emailEntry.Margin = OnPlatformValue(new Thickness(0, 0, 0, 10), new Thickness(0));
            contactDataLayout.Children.Add(emailEntry);
            contentLayout.Children.Add(contactDataLayout);

            StackMargin = new StackLayout { HeightRequest = 65 };
            contentLayout.Children.Add(StackMargin);

            ScrollViewVertical.Content = contentLayout;
            mainGrid.Children.Add(ScrollViewVertical);

            // Footer with total and continue button
            var footerGrid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                HeightRequest = 65,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = GetStaticResource<Color>("FlightsCancelTextColor")
            };
            footerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            footerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            footerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var totalLayout = new StackLayout
            {
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(totalLayout, 0);
            Grid.SetColumn(totalLayout, 0);

            var totalTextLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                Margin = new Thickness(10),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            var totalLabel = new ExLabel
            {
                Text = Translate("Travels_Total_Pax_Rates"),
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.EndAndExpand,
                FontSize = 12,
                FontAttributes = FontAttributes.Bold
            };
            totalTextLayout.Children.Add(totalLabel);

            var totalAmountLabel = new ExLabel();
            totalAmountLabel.SetBinding(Label.TextProperty, new Binding("TotalAmount"));
            totalAmountLabel.TextColor = Color.White;
            totalAmountLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
            totalAmountLabel.FontSize = 18;
            totalAmountLabel.FontAttributes = FontAttributes.Bold;
            totalTextLayout.Children.Add(totalAmountLabel);

            totalLayout.Children.Add(totalTextLayout);
            footerGrid.Children.Add(totalLayout);

            var continueLayout = new StackLayout
            {
                Spacing = 0,
                Margin = new Thickness(10),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(continueLayout, 0);
            Grid.SetColumn(continueLayout, 1);

            var continueButton = new Button
            {
                FontSize = 16,
                Text = Translate("Travels_Continue")
            };
            continueButton.SetBinding(Button.CommandProperty, new Binding("CmdContinue"));
            continueButton.FontAttributes = FontAttributes.Bold;
            continueButton.HeightRequest = 44;
            continueButton.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsContinueButtonEnabled"));

            var disabledTrigger = new DataTrigger(typeof(Button))
            {
                Binding = new Binding("IsContinueButtonEnabled"),
                Value = "False"
            };
            disabledTrigger.Setters.Add(new Setter
            {
                Property = VisualElement.StyleProperty,
                Value = GetStaticResource<Style>("ButtonIsDisabled")
            });
            continueButton.Triggers.Add(disabledTrigger);

            var enabledTrigger = new DataTrigger(typeof(Button))
            {
                Binding = new Binding("IsContinueButtonEnabled"),
                Value = "True"
            };
            enabledTrigger.Setters.Add(new Setter
            {
                Property = VisualElement.StyleProperty,
                Value = GetStaticResource<Style>("ButtonIsEnabled")
            });
            continueButton.Triggers.Add(enabledTrigger);

            continueLayout.Children.Add(continueButton);
            footerGrid.Children.Add(continueLayout);
            mainGrid.Children.Add(footerGrid);

            var loadingOverlay = new LoadingOverlay();
            loadingOverlay.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBusy"));
            loadingOverlay.Text = Translate("Travels_Loading");
            loadingOverlay.SetBinding(LoadingOverlay.IsLoadingProperty, new Binding("IsBusy"));
            mainGrid.Children.Add(loadingOverlay);

            rootLayout.Children.Add(mainGrid);
            Content = rootLayout;
        }

        /// <summary>
        /// Page resources win over application resources with the same key. A missing key throws,
        /// and a value of the wrong type fails on the cast.
        /// </summary>
        private T GetStaticResource<T>(string key)
        {
            // The page dictionary is checked first.
            if (Resources.TryGetValue(key, out var value))
            {
                return (T)value;
            }

            // Skipped when there is no current application, so the lookup falls through to the
            // exception.
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return (T)value;
            }

            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }

        private static string Translate(string key)
        {
            return (string)((IMarkupExtension)new StaffTranslateExtension { Text = key }).ProvideValue(null);
        }

        /// <summary>
        /// On any platform other than iOS or Android this returns default(T), so margins become
        /// zero thickness and row heights or dash lengths become 0.
        /// </summary>
        private static T OnPlatformValue<T>(T iOS, T android)
        {
            // For example, `OnPlatformValue(3d, 2d)` gives a dash start of 2 on Android.
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    return iOS;
                case Device.Android:
                    return android;
                default:
                    return default(T);
            }
        }
    }
}
