/*
 * Builds the holiday request detail page in code: a status header, a disabled card with the
 * created date, date range, requested days and both comment rows, a calendar view, a loading
 * overlay over the body and a cancel button. Icon bindings use the page itself as their source,
 * and the rest resolve against the binding context. Each row's dash line follows whether the next
 * row is shown, so the last visible row draws none.
 */
using System.ComponentModel;

using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Forms.Controls.Loading;
using Gardaria.Employee.Staff.Forms.Controls.Buttons;
using Gardaria.Employee.Staff.Forms.Controls.Calendar;
using Gardaria.Employee.Staff.Forms.Controls.Cells;
using Gardaria.Employee.Staff.Forms.Extensions;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Gardaria.Employee.Staff.Forms.Pages.Holidays.Views;
using Gardaria.Employee.Staff.Forms.Styles;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Holidays
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HolidaysDetailPage : BaseStaffPage
    {
        private StackLayout Container;
        private AddToCalendarView addToCalendarView;

        /// <summary>
        /// Builds the tree in code; bindings without a source resolve against the view model set as
        /// BindingContext.
        /// </summary>
        private void InitializeComponent()
        {
            Resources = new ResourceDictionary { MergedWith = typeof(HolidaysStyle) };
            BackgroundColor = Color.White;
            this.SetBinding(TitleProperty, "HolidayTitle");

            Container = new StackLayout { Spacing = 0d };

            // Header with the request status
            var headerLayout = new StackLayout { Margin = new Thickness(0d), Spacing = 0d };

            var separator = new BoxView
            {
                Style = (Style)GetStaticResource("DarkSeparator"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start
            };
            headerLayout.Children.Add(separator);

            var statusCell = new HolidaysStatusCell
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                IsVisible = true
            };
            statusCell.SetBinding(HolidaysStatusCell.StatusImageProperty,
                new Binding("HolidaysListItem.IconState", converter: (IValueConverter)GetStaticResource("StaffStringToImageSourceConverter")));
            statusCell.SetBinding(HolidaysStatusCell.StatusTextProperty,
                new Binding("HolidaysListItem.Status", converter: (IValueConverter)GetStaticResource("HolidaysStateToFormattedStringConverter")));
            statusCell.SetBinding(HolidaysStatusCell.ErrorMessageTextProperty, new Binding("HolidaysListItem.ManagerComments"));
            statusCell.BackgroundColor = (Color)GetStaticResource("GreyBackBeneficiaries");
            statusCell.SetValue(HolidaysStatusCell.IsDashedLineVisibleProperty, true);
            headerLayout.Children.Add(statusCell);

            Container.Children.Add(headerLayout);

            // Body
            var bodyGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var bodyLayout = new StackLayout
            {
                Padding = new Thickness(0d, 14d, 0d, 0d),
                Margin = new Thickness(0d),
                Spacing = 0d,
                VerticalOptions = LayoutOptions.Start
            };

            var requestTitleLabel = new ExLabel
            {
                HorizontalOptions = LayoutOptions.Start,
                Margin = new Thickness(15d, 5d, 15d, 5d)
            };
            requestTitleLabel.Text = Translate("Holidays_Detail_Request_Title");
            requestTitleLabel.Style = (Style)GetStaticResource("LabelEighteenMedium");
            requestTitleLabel.TextColor = (Color)GetStaticResource("GreyBlack");
            bodyLayout.Children.Add(requestTitleLabel);

            var rejectedLayout = new StackLayout();
            rejectedLayout.SetBinding(IsVisibleProperty,
                new Binding("IsBusy", converter: (IValueConverter)GetStaticResource("BoolInverterConverter")));

            var rejectedLabel = new ExLabel
            {
                HorizontalOptions = LayoutOptions.Start,
                Margin = new Thickness(15d, -5d, 15d, 5d)
            };
            rejectedLabel.Style = (Style)GetStaticResource("LabelFourteenLight");
            rejectedLabel.SetBinding(IsVisibleProperty, new Binding("HolidaysListItem.IsCancellationRejected"));
            rejectedLabel.Text = Translate("Holidays_Cancellation_Rejected");
            rejectedLabel.TextColor = (Color)GetStaticResource("ApprovedStatus");
            rejectedLayout.Children.Add(rejectedLabel);
            bodyLayout.Children.Add(rejectedLayout);

            var contentLayout = new StackLayout
            {
                Margin = new Thickness(10d),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var scrollView = new ScrollView
            {
                Orientation = ScrollOrientation.Vertical,
                Padding = new Thickness(0d),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var scrollContent = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0d
            };

            var detailFrame = new ShadowFrame
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Start,
                CornerRadius = 5f
            };
            detailFrame.SetValue(ShadowFrame.HasElevationProperty, true);
            detailFrame.OutlineColor = (Color)GetStaticResource("Grey");
            detailFrame.Padding = new Thickness(15d);

            var detailLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                IsEnabled = false,
                Margin = new Thickness(0d),
                Spacing = 10d
            };
            detailLayout.BackgroundColor = (Color)GetStaticResource("White");

            var imageConverter = (IValueConverter)GetStaticResource("StaffStringToImageSourceConverter");
            var dateConverter = (IValueConverter)GetStaticResource("DatetimeToStringConverter");

            // Created date
            var createdView = new HolidaysInfoDetailView();
            createdView.SetValue(HolidaysInfoDetailView.OneColumnsProperty, true);
            createdView.OneTitleLabel = Translate("Holidays_Detail_Created_Date");
            createdView.SetBinding(HolidaysInfoDetailView.OneSvgImageProperty,
                new Binding("CreatedDate", converter: imageConverter, source: this));
            createdView.SetBinding(HolidaysInfoDetailView.OneInfoLabelProperty,
                new Binding("HolidaysListItem.Holiday.Created", converter: dateConverter));
            createdView.SetValue(HolidaysInfoDetailView.DashLineVisibilityProperty, true);
            detailLayout.Children.Add(createdView);

            // Initial and end dates
            var datesView = new HolidaysInfoDetailView();
            datesView.SetValue(HolidaysInfoDetailView.OneColumnsProperty, false);
            datesView.OneTitleLabel = Translate("Holidays_Detail_Initial_Date");
            datesView.SetBinding(HolidaysInfoDetailView.OneSvgImageProperty,
                new Binding("CalendarImage", converter: imageConverter, source: this));
            datesView.SetBinding(HolidaysInfoDetailView.OneInfoLabelProperty,
                new Binding("HolidaysListItem.Holiday.InitialDate", converter: dateConverter));
            datesView.SecondTitleLabel = Translate("Holidays_Detail_End_Date");
            datesView.SetBinding(HolidaysInfoDetailView.SecondSvgImageProperty,
                new Binding("CalendarImage", converter: imageConverter, source: this));
            datesView.SetBinding(HolidaysInfoDetailView.SecondInfoLabelProperty,
                new Binding("HolidaysListItem.Holiday.EndDate", converter: dateConverter));
            datesView.SetValue(HolidaysInfoDetailView.DashLineVisibilityProperty, true);
            detailLayout.Children.Add(datesView);

            // Requested days
            var daysView = new HolidaysInfoDetailView();
            daysView.SetValue(HolidaysInfoDetailView.OneColumnsProperty, true);
            daysView.OneTitleLabel = Translate("Holidays_Detail_Days");
            daysView.SetBinding(HolidaysInfoDetailView.OneSvgImageProperty,
                new Binding("RequestDays", converter: imageConverter, source: this));
            daysView.SetBinding(HolidaysInfoDetailView.OneInfoLabelProperty, new Binding("HolidaysListItem.FormattedWorkingDays"));
            daysView.SetBinding(HolidaysInfoDetailView.DashLineVisibilityProperty, new Binding("HolidaysListItem.HaveComments"));
            detailLayout.Children.Add(daysView);

            // Employee comments
            var commentsView = new HolidaysInfoDetailView();
            commentsView.SetValue(HolidaysInfoDetailView.OneColumnsProperty, true);
            commentsView.OneTitleLabel = Translate("Holidays_Detail_Comments");
            commentsView.SetBinding(HolidaysInfoDetailView.OneSvgImageProperty,
                new Binding("Comments", converter: imageConverter, source: this));
            commentsView.SetBinding(HolidaysInfoDetailView.OneInfoLabelProperty, new Binding("HolidaysListItem.Holiday.Comments"));
            commentsView.SetBinding(IsVisibleProperty, new Binding("HolidaysListItem.HaveComments"));
            commentsView.SetBinding(HolidaysInfoDetailView.DashLineVisibilityProperty, new Binding("HolidaysListItem.HaveManagerComments"));
            detailLayout.Children.Add(commentsView);

            // Manager comments
            var managerCommentsView = new HolidaysInfoDetailView();
            managerCommentsView.SetValue(HolidaysInfoDetailView.OneColumnsProperty, true);
            managerCommentsView.OneTitleLabel = Translate("Holidays_Detail_Manager_Comments");
            managerCommentsView.SetBinding(HolidaysInfoDetailView.OneSvgImageProperty,
                new Binding("ManagerComments", converter: imageConverter, source: this));
            managerCommentsView.SetBinding(HolidaysInfoDetailView.OneInfoLabelProperty, new Binding("HolidaysListItem.Holiday.ManagerComments"));
            managerCommentsView.SetBinding(IsVisibleProperty, new Binding("HolidaysListItem.HaveManagerComments"));
            managerCommentsView.SetValue(HolidaysInfoDetailView.DashLineVisibilityProperty, false);
            detailLayout.Children.Add(managerCommentsView);

            detailFrame.Content = detailLayout;
            scrollContent.Children.Add(detailFrame);

            addToCalendarView = new AddToCalendarView { Margin = new Thickness(0d) };
            addToCalendarView.SetValue(Xamarin.Forms.Layout.PaddingProperty, new Thickness(0d));
            scrollContent.Children.Add(addToCalendarView);

            scrollView.Content = scrollContent;
            contentLayout.Children.Add(scrollView);
            bodyLayout.Children.Add(contentLayout);
            bodyGrid.Children.Add(bodyLayout);

            var loadingOverlay = new LoadingOverlay();
            loadingOverlay.SetBinding(IsVisibleProperty, new Binding("IsBusy"));
            loadingOverlay.Text = Translate("Travels_Loading");
            loadingOverlay.SetBinding(LoadingOverlay.IsLoadingProperty, new Binding("IsBusy"));
            bodyGrid.Children.Add(loadingOverlay);

            Container.Children.Add(bodyGrid);

            // Cancellation button
            var cancelButton = new ButtonCustom();
            cancelButton.LabelButtonText = Translate("Holidays_Request_Cancellation");
            cancelButton.LabelButtonStyle = (Style)GetStaticResource("LabelSixteenBold");
            cancelButton.ButtonBackground = (Color)GetStaticResource("YellowGardaria");
            cancelButton.SetBinding(IsVisibleProperty, new Binding("CanCancelHoliday"));
            cancelButton.LabelButtonTextColor = (Color)GetStaticResource("SectTitleColor");
            cancelButton.SetBinding(ButtonCustom.SvgImageButtonProperty,
                new Binding("BackButton", converter: imageConverter, source: this));
            cancelButton.SetValue(ButtonCustom.SvgImageButtonRotationProperty, 180d);
            cancelButton.MinimumHeightRequest = 90d;
            cancelButton.SetBinding(ButtonCustom.CommandProperty, new Binding("CmdCanceledHoliday"));
            cancelButton.VerticalOptions = LayoutOptions.End;
            Container.Children.Add(cancelButton);

            Content = Container;
        }

        /// <summary>
        /// Looks first in the page's own dictionary, which is merged with HolidaysStyle, then in
        /// the application resources. A missing key yields null, so a cast to Color at the call
        /// site throws, while a cast to Style or converter passes null through.
        /// </summary>
        private object GetStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;

            // Application.Current is checked for null so that, without a running application, the
            // lookup falls through to the null result.
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;

            return null;
        }

        private static string Translate(string key)
        {
            // Passes a null service provider, so the extension must not rely on one.
            return (string)((IMarkupExtension)new StaffTranslateExtension { Text = key }).ProvideValue(null);
        }
    }
}
