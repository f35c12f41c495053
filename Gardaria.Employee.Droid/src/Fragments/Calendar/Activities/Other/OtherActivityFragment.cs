/*
 * Builds the detail page for an activity of the other kind. It writes the service type label from
 * resources and shows the activity's title as the service type value.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using Gardaria.Employee.Droid.Fragments.Calendar.Activities.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Droid.Fragments.Calendar.Activities.Other
{
    public class OtherActivityFragment : ActivityDetailBaseFragment<OtherActivityViewModel>
    {
        protected override View CreateDetailView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = CreateView(inflater, container, savedInstanceState, Resource.Layout.template_other_activity_fragment);

            ServiceTypeLiteralTextView.Text = AppResources.Calendar_Activity_Common_Page_ServiceTypeLabel;

            var set = this.CreateBindingSet<OtherActivityFragment, OtherActivityViewModel>();
            
            // The value text follows the vm.Activity.Title path, so it refreshes when the view
            // model reports a change to Activity or to its Title.
            set.Bind(ServiceTypeValueTextView).For(v => v.Text).To(vm => vm.Activity.Title);
            set.Apply();

            return view;
        }
    }
}
