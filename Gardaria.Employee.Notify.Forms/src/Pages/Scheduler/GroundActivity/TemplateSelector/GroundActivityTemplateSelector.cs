/*
 * Chooses the carousel template for each item, mapping the GeneralSimulator page to FirstPage and
 * CrewListSimulator to SecondPage; if either property is unset, that page gets null.
 */
using Gardaria.Employee.Notify.Forms.Pages.Scheduler.Events.TemplateSelector;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Pages.Scheduler.GroundActivity.TemplateSelector
{
    public class GroundActivityTemplateSelector : DataTemplateSelector
    {
        public DataTemplate FirstPage { get; set; }
        public DataTemplate SecondPage { get; set; }
        public GroundActivityTemplateSelector()
        {
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Items must be boxed CarrouselPagesEnum values, or this cast throws.
            var carrouselPage = (CarrouselPagesEnum)item;

            if (carrouselPage == CarrouselPagesEnum.GeneralSimulator)
            {
                return FirstPage;
            }
            else if (carrouselPage == CarrouselPagesEnum.CrewListSimulator)
            {
                return SecondPage;
            }
            // Any other enum value gets an empty template instead of null.
            return new DataTemplate();
        }
    }
}
