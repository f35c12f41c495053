/*
 * Builds the e-learning activity detail page. It inflates its template through the base class's
 * CreateView, writes fixed labels from localized resources, and sets up two recycler views. It
 * then binds both lists and the open-course button to ElearningActivityViewModel. The inherited
 * ServiceTypeLiteralTextView and ServiceTypeValueTextView are written only after CreateView has
 * run with this layout.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using Gardaria.Employee.Droid.Controls.Buttons;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Calendar.Activities;
using Gardaria.Employee.Droid.Fragments.Calendar.Activities.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Droid.Fragments.Calendar.Activities
{
    public class ElearningActivityFragment : ActivityDetailBaseFragment<ElearningActivityViewModel>
    {
        protected override View CreateDetailView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The template must define activities_label, legend_text, openCourseButton,
            // items_recyclerview and legendsRecyclerview, because each FindViewById result below
            // is used without a null check.
            var view = CreateView(inflater, container, savedInstanceState, Resource.Layout.template_elearning_activity_fragment);

            ServiceTypeLiteralTextView.Text = AppResources.Calendar_Activity_Common_Page_ServiceTypeLabel;
            ServiceTypeValueTextView.Text = AppResources.Calendar_Activity_Elearning_Page_ServiceTypeValue;

            var activtivyLabel = view.FindViewById<TextView>(Resource.Id.activities_label);
            activtivyLabel.Text = AppResources.Calendar_Activity_Elearning_Page_ActivitiesLabel;

            var legendLabel = view.FindViewById<TextView>(Resource.Id.legend_text);
            legendLabel.Text = AppResources.Calendar_Activity_Elearning_Page_LegendLabel;

            var openCourseButton = view.FindViewById<MaterialButton>(Resource.Id.openCourseButton);
            openCourseButton.Text = AppResources.Calendar_Activity_Elearning_Page_Button;

            var adapter = new ActivitiesAdapter();
            var itemsRecyclerView = view.FindViewById<MvxRecyclerView>(Resource.Id.items_recyclerview);
            // With nested scrolling off, the list passes no nested-scroll events to its parent and
            // moves with the enclosing view; the legends list is set the same way.
            itemsRecyclerView.NestedScrollingEnabled = false;
            itemsRecyclerView.Adapter = adapter;

            var legendsAdapter = new LegendsAdapter();
            var legendsRecyclerView = view.FindViewById<MvxRecyclerView>(Resource.Id.legendsRecyclerview);
            legendsRecyclerView.Adapter = legendsAdapter;
            legendsRecyclerView.NestedScrollingEnabled = false;

            var set = this.CreateBindingSet<ElearningActivityFragment, ElearningActivityViewModel>();
            // Both adapters take the same vm.Activities collection as their ItemsSource, and each
            // decides on its own how to render it.
            set.Bind(adapter).For(v => v.ItemsSource).To(vm => vm.Activities);
            set.Bind(legendsAdapter).For(v => v.ItemsSource).To(vm => vm.Activities);
            set.Bind(openCourseButton).To(vm => vm.OpenCourseCommand);
            // Apply must come after every Bind call, since bindings are only created when the set
            // is applied.
            set.Apply();

            return view;
        }
    }
}
