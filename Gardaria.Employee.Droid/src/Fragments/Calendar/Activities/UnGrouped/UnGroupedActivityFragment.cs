/*
 * Detail view for an activity with no more specific type. The base class inflates the given
 * layout, and this override only labels the service type row and binds its value to the activity's
 * title.
 */
using Android.OS;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using Gardaria.Employee.Droid.Fragments.Calendar.Activities.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Droid.Fragments.Calendar.Activities.UnGrouped
{
    public class UnGroupedActivityFragment : ActivityDetailBaseFragment<UnGroupedActivityViewModel>
    {
        protected override View CreateDetailView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = CreateView(inflater, container, savedInstanceState, Resource.Layout.fragment_calendar_activity_unGrouped);

            ServiceTypeLiteralTextView.Text = AppResources.Calendar_Activity_Common_Page_ServiceTypeLabel;

            var bindingSet = this.CreateBindingSet<UnGroupedActivityFragment, UnGroupedActivityViewModel>();

            // The service type value is the activity's title, read through the view model's
            // Activity property.
            bindingSet.Bind(ServiceTypeValueTextView).For(v => v.Text).To(vm => vm.Activity.Title);

            bindingSet.Apply();

            return view;
        }
    }
}
