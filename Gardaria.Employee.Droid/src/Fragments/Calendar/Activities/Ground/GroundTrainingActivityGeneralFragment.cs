/*
 * Builds the ground activity detail tab by inflating its layout, writing localised captions into
 * the title views, and then binding the value views to the view model's Activity through one
 * binding set. Captions are set once as plain text. Only the values are bound, so only they follow
 * later changes to Activity.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using Gardaria.Employee.Droid.Fragments.Calendar.Activities.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Droid.Fragments.Calendar.Activities.Ground
{
    /// <summary>
    /// General tab of the ground training activity. It shows the service type, component, device
    /// and course.
    /// </summary>
    public class GroundTrainingActivityGeneralFragment : ActivityDetailBaseFragment<GroundTrainingActivityViewModel>
    {
        protected override View CreateDetailView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = CreateView(inflater, container, savedInstanceState, Resource.Layout.template_ground_activity_fragment);

            ServiceTypeLiteralTextView.Text = AppResources.Calendar_Activity_Common_Page_ServiceTypeLabel;

            // In this layout, DetailTitleTextView is the caption for the component.
            var componentTitleTextTextView = view.FindViewById<TextView>(Resource.Id.DetailTitleTextView);
            componentTitleTextTextView.Text = AppResources.Calendar_Activity_Ground_ComponentLabel;

            var deviceTitleTextView = view.FindViewById<TextView>(Resource.Id.DeviceTitleTextView);
            deviceTitleTextView.Text = AppResources.Calendar_Activity_Ground_DeviceLabel;

            var courseTitleTextView = view.FindViewById<TextView>(Resource.Id.CourseTitleTextView);
            courseTitleTextView.Text = AppResources.Calendar_Activity_Ground_CourseLabel;

            // These three value views are looked up once inside the inflated view, and only the
            // bindings below fill them.
            var componentTextView = view.FindViewById<TextView>(Resource.Id.ComponentTextView);
            var deviceTextView = view.FindViewById<TextView>(Resource.Id.DeviceTextView);
            var courseTextView = view.FindViewById<TextView>(Resource.Id.CourseTextView);

            var set = this.CreateBindingSet<GroundTrainingActivityGeneralFragment, GroundTrainingActivityViewModel>();

            set.Bind(ServiceTypeValueTextView).For(v => v.Text).To(vm => vm.Activity.Title);
            // Component and course are read straight from Activity. Device comes through
            // Activity.Facility.
            set.Bind(componentTextView).For(v => v.Text).To(vm => vm.Activity.Component);
            set.Bind(deviceTextView).For(v => v.Text).To(vm => vm.Activity.Facility.Device);
            set.Bind(courseTextView).For(v => v.Text).To(vm => vm.Activity.Course);
            // Apply activates all four bindings declared above together. A binding added to the
            // set after this call would not be applied.
            set.Apply();

            // The returned view is the tab body, and every lookup above searched only inside it.
            return view;
        }
    }
}
