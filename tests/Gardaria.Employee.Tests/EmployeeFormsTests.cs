/*
 * Checks the Forms layer on a headless platform. One test drives the selection picker through the
 * app's page presenter and follows the binding from view model to page and row. The others call
 * value converters and the report field builder directly. Tests that create controls run their
 * work through HeadlessForms.OnMainThread. xUnit runs the constructor for each test: it
 * initializes Forms, builds an IoC container and registers a views container that maps
 * SelectionViewModel to SelectionPage.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.Forms;
using Gardaria.Employee.Forms.Controls.Calendar;
using Gardaria.Employee.Forms.Controls.Cells;
using Gardaria.Employee.Forms.Controls.Pickers;
using Gardaria.Employee.Forms.Controls.Reporting;
using Gardaria.Employee.Forms.Controls.Reporting.Common.Inputs;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Forms.Pages.Base;
using Gardaria.Employee.MVVM.ViewModels;
using Gardaria.Employee.Notify.Api.Contracts;
using Gardaria.Employee.Notify.Entities.DataModel.Scheduler.Activities;
using Gardaria.Employee.Notify.Entities.DataModel.Scheduler.Base;
using Gardaria.Employee.Notify.Services.IServices;
using Gardaria.Employee.Resources;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Services.Validation;
using MvvmCross.Forms.Presenters;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.IoC;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using Xamarin.Forms;
using Xunit;

namespace Gardaria.Employee.Tests
{
    /// <summary>
    /// The employee screens as the app shows them: the page presenter creates the page mapped to
    /// a view model and binds it to that view model, so what the page shows follows the view
    /// model's state. Forms runs on the headless Android platform stand-in.
    /// </summary>
    public class EmployeeFormsTests
    {
        private readonly IMvxIoCProvider _ioc;

        public EmployeeFormsTests()
        {
            // Forms must be initialized before any page or control is created.
            Xamarin.Forms.Forms.Init(Android.App.Application.Context, null);

            // The container is kept so tests can build view models with their dependencies
            // injected, as IoCConstruct does below.
            _ioc = HeadlessForms.CreateContainer(new[] { typeof(IConnectionService), typeof(IManagementLogin) }, typeof(INotifyDialogService), typeof(INotifyApiConfiguration));

            var views = new MvxViewsContainer();
            views.Add(typeof(SelectionViewModel), typeof(SelectionPage));
            // Without this mapping the presenter would have no page type for SelectionViewModel.
            _ioc.RegisterSingleton<IMvxViewsContainer>(views);
        }

        [Fact]
        public void ThePickerPage_ShownByThePresenter_ShowsAndFollowsItsViewModel() => HeadlessForms.OnMainThread(() =>
        {
            // Built through the container, so its constructor dependencies come from the
            // registrations above.
            var viewModel = (SelectionViewModel)_ioc.IoCConstruct(typeof(SelectionViewModel));
            var madrid = new SelectionViewModel.ListItem { Caption = "Madrid", Value = "MAD" };
            // Barcelona starts selected; the row checks below rely on this.
            var barcelona = new SelectionViewModel.ListItem { Caption = "Barcelona", Value = "BCN", IsSelected = true };
            viewModel.Prepare(new SelectionViewModel.InputParameter
            {
                Title = "Choose your bases",
                MaxSelectedItems = 2,
                ItemList = new List<SelectionViewModel.ListItem> { madrid, barcelona }
            });

            var presenter = new CustomMvxFormsPagePresenter(new MvxFormsViewPresenter(new FormsApp()));
            var request = new MvxViewModelInstanceRequest(viewModel);
            var attribute = presenter.GetPresentationAttribute(request);
            // CreatePage gets the attribute's view type and a request holding the existing view
            // model instance. The page must therefore bind that same instance, which Assert.Same
            // checks.
            var shown = presenter.CreatePage(attribute.ViewType, request, attribute);

            // The picker opens as a modal, wrapped in the app's navigation page.
            Assert.IsType<MvxModalPresentationAttribute>(attribute);
            var navigationPage = Assert.IsType<MvxBaseNavigationPage>(shown);
            var page = Assert.IsType<SelectionPage>(navigationPage.RootPage);
            Assert.Same(viewModel, page.ViewModel);

            // Several can be picked, so the page has its title and an Ok button, and lists the
            // items in order.
            Assert.Equal("Choose your bases", page.Title);
            Assert.True(page.NavigationBarItems.Single().IsVisible);
            var list = page.Content.Descendants().OfType<ListView>().Single();
            Assert.Equal(new[] { "Madrid", "Barcelona" }, list.ItemsSource.Cast<SelectionViewModel.ListItem>().Select(i => i.Caption));

            // Each row shows its caption and its tick follows the item's selection.
            var row = (ViewCell)list.ItemTemplate.CreateContent();
            row.BindingContext = barcelona;
            var cell = Assert.IsType<SpecialSeparatorSelectionCell>(row.View);
            Assert.Equal("Barcelona", cell.Title);
            Assert.True(cell.ImgSelectedIsVisible);
            // Clearing the selection must update the tick through binding, without rebuilding the
            // row.
            barcelona.IsSelected = false;
            Assert.False(cell.ImgSelectedIsVisible);

            // Later changes of the view model reach the page.
            viewModel.Title = "Choose your base";
            viewModel.OkButtonVisibility = false;
            Assert.Equal("Choose your base", page.Title);
            Assert.False(page.NavigationBarItems.Single().IsVisible);
        });

        /// <summary>
        /// Types 1 and 2 each have their own name and colour; 3 and the unknown 42 both get the
        /// video name and blue.
        /// </summary>
        [Theory]
        [InlineData(1, "#FFCC00")]
        [InlineData(2, "#F3F3F3")]
        [InlineData(3, "#3366FF")]
        [InlineData(42, "#3366FF")]
        public void ANewsTag_NamesAndColoursItsType_AnyOtherTypeCountingAsVideo(int type, string color)
        {
            var name = new NewsTypeToStringConverter().Convert(type, typeof(string), null, null);
            var tagColor = (Color)new NewsTypeToColorConverter().Convert(type, typeof(Color), null, null);

            // The expected name is derived from the NewType values, so the check holds whatever
            // language AppResources is resolved in.
            var expectedName = type == (int)NewType.News ? AppResources.News_Type
                             : type == (int)NewType.Press ? AppResources.News_Press_Type
                             : AppResources.News_Video_Type;
            Assert.Equal(expectedName, name);
            Assert.Equal(Color.FromHex(color), tagColor);
        }

        [Fact]
        public void ACalendarDay_WithTwoActivities_GetsOneMarkShowingBoth()
        {
            var day = new DateTime(2026, 3, 2);
            // Builds a ground activity lasting one hour from the given hour; the day gets two,
            // 9:00 to 10:00 and 14:00 to 15:00.
            Activity Ground(int hour) => new GroundActivity { TypeActivity = "", Planifications = new List<Planification> { new Planification { Begin = day.AddHours(hour), End = day.AddHours(hour + 1) } } };
            var days = new ObservableCollection<CalendarDay> { new CalendarDay { Day = day, Activities = new List<Activity> { Ground(9), Ground(14) } } };

            // The one day yields a single SpecialDate, and its background pattern has one entry
            // per activity, so 2.
            var marks = (List<SpecialDate>)new SchedulerEventToSpecialDateConverter().Convert(days, typeof(List<SpecialDate>), null, null);

            Assert.Equal(2, Assert.Single(marks).BackgroundPattern.Pattern.Count);
        }

        [Fact]
        public void AReportsDecimalNumber_TypedWithAPointOnASpanishDevice_IsAnsweredAsThatNumber() => HeadlessForms.OnMainThread(() =>
        {
            var culture = CultureInfo.CurrentCulture;
            // In es-ES the decimal separator is a comma. The point typed below must still be read
            // as a decimal point and reported in the device's format: 1.5 becomes "1,5".
            CultureInfo.CurrentCulture = new CultureInfo("es-ES");
            try
            {
                var answers = new List<string>();
                // OptionValues carries the 0 to 100 range as JSON. The callback collects each
                // answer the field reports; the last one is the current value.
                var field = new BaseReportBuilder().BuildControl(new ReportField { Id = "fuel", Question = "Fuel (t)", DataType = (int)ReportDataTypes.NumbericText, Format = "double", DefaultValue = "0", OptionValues = "{\"MinValue\":0,\"MaxValue\":100}" }, (answer, id) => answers.Add(answer));

                field.Descendants().OfType<Entry>().Single().Text = "1.5";

                Assert.Equal("1,5", answers.Last());
            }
            finally
            {
                // A writable copy, as the program's main thread has one.
                CultureInfo.CurrentCulture = new CultureInfo(culture.Name);
            }
        });

        [Theory]
        [InlineData("")]
        [InlineData("null")]
        public void AReportsWholeNumber_WithNoRangeInItsOptions_IsBuiltAndAnsweredAsTyped(string options) => HeadlessForms.OnMainThread(() =>
        {
            var answers = new List<string>();
            // The empty string and the JSON literal null both give no range. The field must still
            // build and pass "180" through unchanged.
            var field = new BaseReportBuilder().BuildControl(new ReportField { Id = "pax", Question = "Passengers", DataType = (int)ReportDataTypes.NumbericText, Format = "int", DefaultValue = "0", OptionValues = options }, (answer, id) => answers.Add(answer));

            field.Descendants().OfType<Entry>().Single().Text = "180";

            Assert.Equal("180", answers.Last());
        });

        [Theory]
        [InlineData("")]
        [InlineData("-")]
        public void AWholeNumberEntry_EmptiedOrGivenNoNumber_StillGivesItsViewModelAWrapper(string typed)
        {
            // An empty entry and a lone minus sign both convert back to a ValidatableObject<int>
            // holding 0, so the bound property gets a wrapper rather than null.
            var back = new ValidatableObjectValueToString().ConvertBack(typed, typeof(ValidatableObject<int>), null, CultureInfo.CurrentCulture);

            Assert.Equal(0, Assert.IsType<ValidatableObject<int>>(back).Value);
        }
    }
}
