/*
 * Builds the flight-activity carousel and rebuilds it whenever the crew member's technical flag
 * changes. The constructor binds IsTechnical to CanSeeDeferreds on the binding context. Each
 * change to that flag runs a callback that takes the template selector from the page resources and
 * creates a new CarouselView with a three- or four-page list. The callback binds the carousel's
 * position to the view model and puts the carousel into the page's container. When the binding
 * context changes, the view model is also pushed to the ContentView resources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Gardaria.Employee.Notify.Forms.Pages.Scheduler.Events.TemplateSelector;

namespace Gardaria.Employee.Notify.Forms.Pages.Scheduler.FlightActivity
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SchedulerFlightActivityPage : BaseNotifyPage
    {
        public SchedulerFlightActivityPage()
        {
            InitializeComponent();

            // One-way, so the view model drives the flag and the page never writes it back.
            this.SetBinding(IsTechnicalProperty, "CanSeeDeferreds", BindingMode.OneWay);
        }

        /// <summary>
        /// The default is null, not false, so the first bound value, even false, counts as a change
        /// and runs the callback that creates the first carousel.
        /// </summary>
        public static readonly BindableProperty IsTechnicalProperty = BindableProperty.Create("IsTechnical", typeof(bool?), typeof(SchedulerFlightActivityPage), null, BindingMode.Default, null, delegate (BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SchedulerFlightActivityPage).IsTechnicalPropertyChanged(bindable, oldValue, newValue);
        }, null, null, null);

        public bool IsTechnical
        {
            // Null, before any value is bound, reads as false.
            get => (bool?)GetValue(IsTechnicalProperty) ?? false;
            set => SetValue(IsTechnicalProperty, value);
        }

        void IsTechnicalPropertyChanged(BindableObject bindable, Object oldvalue, Object newvalue) {
            var PageBindable = bindable as SchedulerFlightActivityPage;

            var templateSelector = Resources.Values
                .OfType<CarrouselFlightEventTemplateSelector>()
                .FirstOrDefault();

            CarouselView carousel;

            // False gives the three-page cabin layout; true gives the four-page technical layout,
            // which adds the deferreds list.
            if(newvalue.Equals(false))
            {
                carousel = new CarouselView
                {
                    ItemsSource = new List<CarrouselPagesEnum> {
                            CarrouselPagesEnum.SummaryView,
                            CarrouselPagesEnum.CabinFlights,
                            CarrouselPagesEnum.CrewListView,
                        },
                    HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
                    Loop = false,
                    ItemTemplate = templateSelector,
                    BindingContext = BindingContext.DataContext,
                };
            } else
            {
                carousel = new CarouselView
                {
                    ItemsSource = new List<CarrouselPagesEnum> {
                            CarrouselPagesEnum.SummaryView,
                            CarrouselPagesEnum.TechnicalFlights,
                            CarrouselPagesEnum.CrewListView,
                            CarrouselPagesEnum.DeferredsListView,
                        },
                    HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
                    Loop = false,
                    ItemTemplate = templateSelector,
                    BindingContext = BindingContext.DataContext,
                };
            }

            // Position is an index into ItemsSource, so one value means different pages in the two
            // layouts: 1 is CabinFlights or TechnicalFlights, and 3 exists only in the technical
            // list, as DeferredsListView.
            carousel.SetBinding(
                        CarouselView.PositionProperty,
                        new Binding(
                            "CurrentFlightEventView",
                            BindingMode.TwoWay,
                            source: BindingContext.DataContext));

            // Setting Content replaces the carousel from any earlier change, so only the newest
            // layout is shown.
            PageBindable.CarouselViewContainer.Content = carousel;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Views held as resources do not inherit the page's context. They are given the view
            // model here.
            foreach (var resource in Resources.Values.OfType<ContentView>())
            {
                resource.BindingContext = BindingContext.DataContext;
            }
        }
    }
}
