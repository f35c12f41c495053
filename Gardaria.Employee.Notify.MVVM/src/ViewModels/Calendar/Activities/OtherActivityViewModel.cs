/*
 * A calendar activity view model with no behaviour beyond its base.
 */
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities.Base;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities
{
    public class OtherActivityViewModel : CalendarActivityViewModel
    {
    }
}
