/*
 * Base row holder for the additional-crew management lists. It finds the photo, status, request
 * time, rank and crew id, and check-in labels, plus a separator and a circle view, by resource id
 * for its subclasses to fill. Unlike the other base holder it keeps no adapter, so subclasses
 * store their own.
 */
namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.AdditionalCrew.Base
{
    using Android.Views;
    using Android.Widget;
    using MvvmCross;
    using MvvmCross.Binding.BindingContext;
    using MvvmCross.DroidX.RecyclerView;
    using MvvmCross.Platforms.Android.Binding.BindingContext;
    using Gardaria.Employee.Droid.Controls.Images;

    public class AdditionalCrewManagementViewHolder : MvxRecyclerViewHolder
    {
        public readonly TextView CheckIn;
        public readonly TextView CheckInHeader;
        public readonly View Circle;
        public readonly PhotoImageView PhotoImageView;
        public readonly TextView RankCrewId;
        public readonly TextView RankCrewIdHeader;
        public readonly TextView RequestTime;
        public readonly TextView RequestTimeHeader;
        public readonly View Separator;
        public readonly TextView StatusHeader;
        public readonly TextView StatusText;

        /// <summary>
        /// The binding context is taken from the MvvmCross binding-context stack at construction
        /// time. The holder is therefore bound with whichever context is on top when it is created.
        /// </summary>
        public AdditionalCrewManagementViewHolder(View itemView) : base(itemView,
            Mvx.IoCProvider.Resolve<IMvxBindingContextStack<IMvxAndroidBindingContext>>().Current)
        {
            // This field is filled from the view with id PhotoView. Any id missing from the row's
            // layout leaves its field null.
            PhotoImageView = itemView.FindViewById<PhotoImageView>(Resource.Id.PhotoView);
            StatusHeader = itemView.FindViewById<TextView>(Resource.Id.StatusHeader);
            StatusText = itemView.FindViewById<TextView>(Resource.Id.StatusText);
            RequestTimeHeader = itemView.FindViewById<TextView>(Resource.Id.RequestTimeHeader);
            RequestTime = itemView.FindViewById<TextView>(Resource.Id.RequestTime);
            RankCrewIdHeader = itemView.FindViewById<TextView>(Resource.Id.RankCrewIdHeader);
            RankCrewId = itemView.FindViewById<TextView>(Resource.Id.RankCrewId);
            CheckInHeader = itemView.FindViewById<TextView>(Resource.Id.CheckInHeader);
            CheckIn = itemView.FindViewById<TextView>(Resource.Id.CheckIn);
            Separator = itemView.FindViewById<View>(Resource.Id.Separator);
            Circle = itemView.FindViewById<View>(Resource.Id.Circle);
            Circle = itemView.FindViewById<View>(Resource.Id.Circle);
            Circle = itemView.FindViewById<View>(Resource.Id.Circle);
        }
    }
}
