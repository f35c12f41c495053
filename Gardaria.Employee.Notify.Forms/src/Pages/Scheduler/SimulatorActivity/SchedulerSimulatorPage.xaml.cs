using System.Linq;
using Gardaria.Employee.Forms.Controls;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Gardaria.Employee.Notify.Forms.Pages.Scheduler.Events.TemplateSelector;
using Gardaria.Employee.Notify.Forms.Pages.Scheduler.SimulatorActivity.TemplateSelector;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Scheduler.SimulatorActivity
{
    public partial class SchedulerSimulatorPage : BaseNotifyPage
    {
        public SchedulerSimulatorPage()
        {
            InitializeComponent();
            // Item order must match the tab CommandParameter values 0 and 1, because SelectedIndex
            // drives both tabs and carousel Position.
            Carousel.ItemsSource = new System.Collections.Generic.List<CarrouselPagesEnum>
                {CarrouselPagesEnum.GeneralSimulator, CarrouselPagesEnum.CrewListSimulator};
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Views held in Resources are shared by the carousel templates and sit outside the
            // page tree, so they never inherit its binding context. A BindingContext that is null
            // throws here.
            foreach (var contentView in Resources.Values.OfType<ContentView>())
            {
                contentView.BindingContext = BindingContext.DataContext;
            }
        }
    }
}
