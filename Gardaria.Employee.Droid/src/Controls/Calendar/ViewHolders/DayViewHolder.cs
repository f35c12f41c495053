/*
 * Holds the views of one day cell in the month grid: the date text, three activity rows, a "more"
 * row and the parent layout whose background marks selection. The constructor looks up every view
 * once from the item view and exposes it as a public field. The IsSelected property switches the
 * parent background between a highlight colour and the normal list drawable.
 */
using System;
using Android.Widget;
using Android.Views;
using MvvmCross.DroidX.RecyclerView;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar;
using Gardaria.Employee.Droid.Controls.Calendar.Adapters;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Content.Res;
using Android.Animation;
using Android.Graphics;
using AndroidX.ConstraintLayout.Widget;
using Gardaria.Employee.Droid.Controls.Images;
using MvvmCross.Binding.BindingContext;
using AndroidX.RecyclerView.Widget;
using Gardaria.Employee.Notify.MVVM.Models.Calendar;
using Gardaria.Employee.Droid.Utils;
using MvvmCross.Navigation;
using Google.Android.Material.Shape;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities;

namespace Gardaria.Employee.Droid.Controls.Calendar.ViewHolders
{
    public class DayViewHolder : MvxRecyclerViewHolder
    {
        private bool _isSelected;
        private readonly DayAdapter _adapter;
        public TextView Date;
        public LinearLayout ParentLayout;
        public LinearLayout ActivitiesListLayout1;
        public LinearLayout ActivitiesListLayout2;
        public LinearLayout ActivitiesListLayout3;
        public LinearLayout MoreActivitiesLayout;
        /// <summary>
        /// The background changes only when the value actually changes. Setting the same value
        /// again leaves the view alone, and deselecting restores the list background drawable
        /// rather than a colour.
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (!_isSelected && value)
                {
                    ParentLayout.SetBackgroundColor(Android.Graphics.Color.LightYellow);
                }
                else if (_isSelected && !value)
                {
                    ParentLayout.SetBackgroundResource(Resource.Drawable.BCN_list_background);
                }

                _isSelected = value;
            }
        }

        /// <summary>
        /// Every lookup assumes the item layout contains these ids. A missing id leaves its field
        /// null.
        /// </summary>
        public DayViewHolder(View itemView, IMvxAndroidBindingContext context, DayAdapter adapter) : base(itemView, context)
        {
            _adapter = adapter;
            Date = itemView.FindViewById<TextView>(Resource.Id.day);
            ActivitiesListLayout1 = itemView.FindViewById<LinearLayout>(Resource.Id.activities_list_layout1);
            ActivitiesListLayout2 = itemView.FindViewById<LinearLayout>(Resource.Id.activities_list_layout2);
            ActivitiesListLayout3 = itemView.FindViewById<LinearLayout>(Resource.Id.activities_list_layout3);
            MoreActivitiesLayout = itemView.FindViewById<LinearLayout>(Resource.Id.MoreLayout);
            ParentLayout = itemView.FindViewById<LinearLayout>(Resource.Id.ParentLayout);
        }

        protected override void OnItemViewClick(object sender, EventArgs e)
        {
            base.OnItemViewClick(sender, e);
        }
    }
}
