/*
 * Maps each carousel item, a CarrouselPagesEnum value, to a page template: GeneralSimulator gets
 * FirstPage, CrewListSimulator gets SecondPage, and any other value gets a new empty DataTemplate.
 */
using Gardaria.Employee.Notify.Forms.Pages.Scheduler.Events.TemplateSelector;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Pages.Scheduler.SimulatorActivity.TemplateSelector
{
    public class SimulatorTemplateSelector : DataTemplateSelector
    {
        public DataTemplate FirstPage { get; set; }
        public DataTemplate SecondPage { get; set; }

        public SimulatorTemplateSelector()
        {
        }   

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // An item of any other type makes this cast throw.
            CarrouselPagesEnum page = (CarrouselPagesEnum)item;

            // If FirstPage was never set, this returns null.
            if (page == CarrouselPagesEnum.GeneralSimulator) return FirstPage;

            else if (page == CarrouselPagesEnum.CrewListSimulator) return SecondPage;

            else return new DataTemplate();
        }
    }
}
