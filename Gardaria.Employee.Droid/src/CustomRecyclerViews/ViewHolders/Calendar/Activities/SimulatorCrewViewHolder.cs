/*
 * Holds the views of one simulator-crew row and binds them to a CrewSimViewModel. The constructor
 * sets the licence and component labels from app resources and looks up the data views once. It
 * defers the bindings with DelayBind until the holder gets its data context, after which the bound
 * views follow the view model's properties.
 */
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Droid.Controls.Images;
using Gardaria.Employee.Notify.MVVM.Models.Scheduler.SimActivity;
using MvvmCross.DroidX.RecyclerView;
using Android.Widget;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Calendar.Activities
{
    public class SimulatorCrewViewHolder : MvxRecyclerViewHolder
    {
	    public PhotoImageView  CrewAvatar { get; }
	    public TextView         CrewCategory { get; }
	    public LinearLayout     CrewCategoryChip { get; }
	    public TextView         CrewName { get; }
	    public TextView         CrewId { get; }
	    public TextView         CrewFullName { get; }
	    public TextView         CrewRankCode { get; }
	    public TextView         CrewLicence { get; }
	    public TextView         CrewLicenceLiteral { get; }
	    public TextView         CrewComponent { get; }
	    public TextView         CrewComponentLiteral { get; }

		public SimulatorCrewViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
	        CrewLicenceLiteral = itemView.FindViewById<TextView>(Resource.Id.crew_licence_literal);
	        // These labels are plain text set once here. Only the value views beside them are
	        // bound.
	        CrewLicenceLiteral.Text = AppResources.Calendar_Crew_Cell_Licences;
			CrewComponentLiteral = itemView.FindViewById<TextView>(Resource.Id.crew_component_literal);
	        CrewComponentLiteral.Text = AppResources.Calendar_Crew_Cell_Component;
			
			CrewAvatar = itemView.FindViewById<PhotoImageView>(Resource.Id.group_planning_header_crew_photo);
			CrewCategory = itemView.FindViewById<TextView>(Resource.Id.crew_category);
			CrewCategoryChip = itemView.FindViewById<LinearLayout>(Resource.Id.crew_category_chip);
			CrewName = itemView.FindViewById<TextView>(Resource.Id.group_planning_header_crew_name);
			CrewId  = itemView.FindViewById<TextView>(Resource.Id.crew_id);
			CrewFullName = itemView.FindViewById<TextView>(Resource.Id.crew_fullname);
			CrewRankCode = itemView.FindViewById<TextView>(Resource.Id.crew_rankcode);
			CrewLicence = itemView.FindViewById<TextView>(Resource.Id.crew_licence);
			CrewComponent = itemView.FindViewById<TextView>(Resource.Id.crew_component);
			// DelayBind holds the binding set back until a data context arrives, because at
			// construction the holder has no view model to bind to.
			this.DelayBind(() =>
			{
				var set = this.CreateBindingSet<SimulatorCrewViewHolder, CrewSimViewModel>();

				set.Bind(CrewCategory).For(v => v.Text).To(vm => vm.Category);
				set.Bind(CrewAvatar).For(v => v.Base64Source).To(vm => vm.Photo);
				set.Bind(CrewName).For(v => v.Text).To(vm => vm.Name);
				set.Bind(CrewId).For(v => v.Text).To(vm => vm.CrewId);
				set.Bind(CrewFullName).For(v => v.Text).To(vm => vm.FullName);
				set.Bind(CrewRankCode).For(v => v.Text).To(vm => vm.RankCode);
				set.Bind(CrewLicence).For(v => v.Text).To(vm => vm.FullLicenses);
				set.Bind(CrewComponent).For(v => v.Text).To(vm => vm.Component);

				// Apply activates every binding in the set at once. A binding added to the set
				// after this line would not take effect.
				set.Apply();
			});
		}
    }
}
