/*
 * Shows the procedures list with pull-to-refresh and section headers, and binds both to
 * ProceduresViewModel. A single SectionCallback<string> instance is passed to the section
 * decorator and the adapter, so both work against the same callback. Selecting a procedure runs
 * the view model's navigation command.
 */
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using FFImageLoading.Extensions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX;
using MvvmCross.DroidX.RecyclerView;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Procedures;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels.Procedures;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;

namespace Gardaria.Employee.Droid.Fragments.Procedures
{
    public class ProceduresFragment : BaseFragment
    {
        public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View layout = inflater.Inflate(Resource.Layout.fragment_procedures, null);
            
            MvxSwipeRefreshLayout refresh = layout.FindViewById<MvxSwipeRefreshLayout>(Resource.Id.swipeRefreshLayout);

            MvxRecyclerView proceduresList = layout.FindViewById<MvxRecyclerView>(Resource.Id.proceduresList);
            
            // Sets the refresh spinner colour to the app's primary colour.
            refresh.SetColorSchemeResources(Resource.Color.colorPrimary);
            
            SectionCallback<string> callback = new SectionCallback<string>();

            // The decorator is given the separator layout and the id of its title view.
            StringRecyclerSectionItemDecorator _sectionItemDecorator = new StringRecyclerSectionItemDecorator(callback, Resource.Layout.procedure_separator, Resource.Id.title);
            
            // The adapter receives the same callback and decorator that the list uses, which links
            // the list items to the headers drawn above them.
            ProceduresAdapter adapter = new ProceduresAdapter(callback, _sectionItemDecorator);
            
            proceduresList.Adapter = adapter;
            proceduresList.AddItemDecoration(_sectionItemDecorator);
            // LinearLayoutManager defaults to a vertical list.
            proceduresList.SetLayoutManager(new LinearLayoutManager(Context));
            
            MvxFluentBindingDescriptionSet<ProceduresFragment, ProceduresViewModel> set = this.CreateBindingSet<ProceduresFragment, ProceduresViewModel>();
            // The view model's list is bound to OriginalSource rather than ItemsSource, so the
            // adapter receives the raw procedures.
            set.Bind(adapter).For(v => v.OriginalSource).To(vm => vm.Procedures);
            set.Bind(adapter).For(v => v.OnSelectedProcedure).To(vm => vm.CmdNavigeToProcedure);
            set.Bind(refresh).For(v => v.RefreshCommand).To(vm =>vm.CmdRefresh);
            // Refreshing follows IsRefreshing, so the spinner stops only when the view model
            // clears that flag after CmdRefresh.
            set.Bind(refresh).For(v => v.Refreshing).To(vm => vm.IsRefreshing);
            set.Apply();
            
            return layout;
        }
    }
}
