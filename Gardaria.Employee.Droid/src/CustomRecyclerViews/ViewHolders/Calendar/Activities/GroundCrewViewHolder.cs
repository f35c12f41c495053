/*
 * Holds the views of one ground-crew row in a RecyclerView and binds them to a
 * CrewGroundActivityViewModel. The constructor looks up each child view once and sets the fixed
 * base label from app resources. The data bindings are deferred with DelayBind until the holder
 * receives a data context, and are then applied together as one binding set.
 */
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Droid.Controls.Images;
using Gardaria.Employee.Notify.MVVM.Models.Scheduler.GroundActivity;
using MvvmCross.DroidX.RecyclerView;
using Android.Widget;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Calendar.Activities
{
    public class GroundCrewViewHolder : MvxRecyclerViewHolder
    {
	    public PhotoImageView CrewAvatar { get; }
	    public TextView CrewCategory { get; }
	    public LinearLayout CrewCategoryChip { get; }
	    public TextView CrewName { get; }
	    public TextView CrewId { get; }
	    public TextView CrewFullName { get; }
	    public TextView CrewRankCode { get; }
	    public TextView CrewBase { get; }
	    private TextView _crewBaseLiteral { get; }

		public GroundCrewViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
	        _crewBaseLiteral = itemView.FindViewById<TextView>(Resource.Id.crew_base_literal);
			// The label is set once here and not bound, because its text does not depend on the
			// row's data.
			_crewBaseLiteral.Text = AppResources.Calendar_Activity_Ground_BaseLabel;
			CrewAvatar = itemView.FindViewById<PhotoImageView>(Resource.Id.group_planning_header_crew_photo);
			CrewCategory = itemView.FindViewById<TextView>(Resource.Id.crew_category);
			CrewCategoryChip = itemView.FindViewById<LinearLayout>(Resource.Id.crew_category_chip);
			CrewName = itemView.FindViewById<TextView>(Resource.Id.group_planning_header_crew_name);
			CrewId = itemView.FindViewById<TextView>(Resource.Id.crew_id);
			CrewFullName = itemView.FindViewById<TextView>(Resource.Id.crew_fullname);
			CrewRankCode = itemView.FindViewById<TextView>(Resource.Id.crew_rankcode);
			CrewBase = itemView.FindViewById<TextView>(Resource.Id.crew_base);

			// DelayBind runs this once the holder gets a data context, so the binding set can
			// target the crew view model instead of a context that is not yet set at construction.
			this.DelayBind(() =>
			{
				var set = this.CreateBindingSet<GroundCrewViewHolder, CrewGroundActivityViewModel>();

				set.Bind(CrewCategory).For(v => v.Text).To(vm => vm.Category);
				set.Bind(CrewName).For(v => v.Text).To(vm => vm.Name);
				set.Bind(CrewAvatar).For(v => v.Base64Source).To(vm => vm.Photo);
				set.Bind(CrewId).For(v => v.Text).To(vm => vm.CrewId);
				set.Bind(CrewFullName).For(v => v.Text).To(vm => vm.FullName);
				set.Bind(CrewBase).For(v => v.Text).To(vm => vm.Base);
				set.Bind(CrewRankCode).For(v => v.Text).To(vm => vm.RankCode);				

				// Nothing is bound until Apply runs, so any binding added after this line would
				// not take effect.
				set.Apply();
			});
		}
    }
}
