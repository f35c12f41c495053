/*
 * A calendar activity view model that adds nothing to its base class.
 */
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities.Base;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities
{
    public class UnGroupedActivityViewModel : CalendarActivityViewModel
    {
    }
}
