using Android.Views;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Procedures.CabinAnnualRouteCheck;
using Gardaria.Employee.Notify.MVVM.Models.CabinAnnualRouteCheckModels;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Procedures.CabinAnnualRouteCheck
{
    /// <summary>
    /// Crew members of the flight to evaluate; tapping a selectable row runs SelectedCrewCommand
    /// with it.
    /// </summary>
    public class CabinAnnualRouteCheckCrewsAdapter : MvxRecyclerAdapter
    {
        public IMvxCommand<CabinAnnualRouteCheckCrewModel> SelectedCrewCommand { get; set; }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemBindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext?.LayoutInflaterHolder);
            var view = InflateViewForHolder(parent, Resource.Layout.item_cabin_annual_route_check_crew, itemBindingContext);

            return new CabinAnnualRouteCheckCrewViewHolder(view, itemBindingContext);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            // The outline shows the current selection from the first bind, not only after a tap.
            if (holder is CabinAnnualRouteCheckCrewViewHolder viewHolder && GetItem(position) is CabinAnnualRouteCheckCrewModel model)
            {
                viewHolder.ApplyStyles(model);
            }
        }
    }
}
