/*
 * Chooses which layout the flight-event carousel uses for each item, where each item is a value of
 * CarrouselPagesEnum. Five templates are assigned from outside, and OnSelectTemplate maps each
 * recognised page value to one of them.
 */
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Pages.Scheduler.Events.TemplateSelector
{
    public class CarrouselFlightEventTemplateSelector : DataTemplateSelector
    {
        public DataTemplate FirstPage { get; set; }
        public DataTemplate SecondTechnicalPage { get; set; }
        public DataTemplate SecondCabinPage { get; set; }
        public DataTemplate ThirdPage { get; set; }
        public DataTemplate FourthPage { get; set; }

        public CarrouselFlightEventTemplateSelector()
        {

        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // The item is unboxed straight to the enum, so an item of any other type throws here
            // instead of falling through to the empty template.
            var carrouselPage = (CarrouselPagesEnum) item;
            if (carrouselPage == CarrouselPagesEnum.SummaryView)
            {
                return FirstPage;
            }
            else if (carrouselPage == CarrouselPagesEnum.TechnicalFlights)
            {
                return SecondTechnicalPage;
            }
            else if (carrouselPage == CarrouselPagesEnum.CabinFlights)
            {
                return SecondCabinPage;
            }
            else if (carrouselPage == CarrouselPagesEnum.CrewListView)
            {
                return ThirdPage;
            }
            else if (carrouselPage == CarrouselPagesEnum.DeferredsListView)
            {
                return FourthPage;
            }
            else {
                // Any other enum value gets a new, empty template.
                return new DataTemplate();
            }
        }
    }
}
