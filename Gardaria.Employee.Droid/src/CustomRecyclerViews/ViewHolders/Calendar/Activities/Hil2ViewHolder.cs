/*
 * Shows a deferred defect item (Hil) as a RecyclerView row with its defect description and expiry
 * date, and colors the expiry fields when the item is expired. The constructor finds every literal
 * and value view, hides the MEL, CDL and category pairs, and fills the two visible labels from
 * localized resources. The deferred binding set then feeds the description text, the formatted
 * expiry date and the IsExpirated flag. The flag goes through ExpiratedColor, whose setter
 * repaints the expiry views.
 */
using Android.Views;
using Android.Widget;
using Gardaria.Employee.Droid.Utils;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Forms.Converters;
using WelsaLin.Domain.Calendar.ValueObject.Deferreds;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Calendar.Activities
{
    public class Hil2ViewHolder : MvxRecyclerViewHolder
    {
        private bool _isExpired;

        public TextView CategoryLiteral { get; }
        public TextView CategoryValue { get; }
        public TextView CdlItemLiteral { get; }
        public TextView CdlItemValue { get; }
        public TextView DefectDescriptionLiteral { get; }
        public TextView DefectDescriptionValue { get; }
        public TextView MelItemLiteral { get; }
        public TextView MelItemValue { get; }
        public TextView ExpiryDateLiteral { get; }
        public TextView ExpiryDateValue { get; }

        /// <summary>
        /// Binding target for IsExpirated. Each assignment stores the flag and immediately recolors
        /// the expiry literal and value, so the color follows the item whenever the binding
        /// updates.
        /// </summary>
        public bool ExpiratedColor
        {
            get => _isExpired;
            set
            {
                _isExpired = value;
                SetExpiratedColor(_isExpired);
            }
        }

        public Hil2ViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
            MelItemLiteral = itemView.FindViewById<TextView>(Resource.Id.mel_item_literal);
            // Only the defect description and expiry date pairs stay visible; the MEL, CDL and
            // category views are hidden here and are never bound.
            MelItemLiteral.Visibility = ViewStates.Gone;
            CdlItemLiteral = itemView.FindViewById<TextView>(Resource.Id.cdl_item_literal);
            CdlItemLiteral.Visibility = ViewStates.Gone;
            DefectDescriptionLiteral = itemView.FindViewById<TextView>(Resource.Id.defect_description_literal);
            DefectDescriptionLiteral.Text = AppResources.Calendar_Activity_Flight_Deferred_Cell_Defect_Description_Literal;
            CategoryLiteral = itemView.FindViewById<TextView>(Resource.Id.category_literal);
            CategoryLiteral.Visibility = ViewStates.Gone;
            ExpiryDateLiteral = itemView.FindViewById<TextView>(Resource.Id.expiry_date_literal);
            ExpiryDateLiteral.Text = AppResources.Calendar_Activity_Flight_Deferred_Cell_Expiry_Date_Literal;
            MelItemValue = itemView.FindViewById<TextView>(Resource.Id.mel_item_value);
            MelItemValue.Visibility = ViewStates.Gone;
            CdlItemValue = itemView.FindViewById<TextView>(Resource.Id.cdl_item_value);
            CdlItemValue.Visibility = ViewStates.Gone;
            DefectDescriptionValue = itemView.FindViewById<TextView>(Resource.Id.defect_description_value);
            CategoryValue = itemView.FindViewById<TextView>(Resource.Id.category_value);
            CategoryValue.Visibility = ViewStates.Gone;
            ExpiryDateValue = itemView.FindViewById<TextView>(Resource.Id.expiry_date_value);

            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<Hil2ViewHolder, Hil>();

                set.Bind(DefectDescriptionValue)
                    .For(v => v.Text)
                    .To(vm => vm.DefectDescription);

                set.Bind(ExpiryDateValue)
                    .For(v => v.Text)
                    .To(vm => vm.ExpectedDate)
                    .WithConversion<DateTimeToStringFormatConverter>("dd-MMMM-yy");

                // Binding the holder itself lets a bool on the item drive a color change that no
                // TextView property could express directly.
                set.Bind(this)
                    .For(v => v.ExpiratedColor)
                    .To(vm => vm.IsExpirated);

                set.Apply();
            });
        }

        /// <summary>
        /// Both branches set a color explicitly because holders are recycled. Without the reset to
        /// Greyscale20, a row reused after showing an expired item would keep the expired color.
        /// </summary>
        private void SetExpiratedColor(bool isExpired)
        {
            if (isExpired)
            {
                ExpiryDateValue.SetTextColor(Android.Graphics.Color.ParseColor("#D2460C"));
                ExpiryDateLiteral.SetTextColor(Android.Graphics.Color.ParseColor("#D2460C"));
                return;
            }

            ExpiryDateValue.SetTextColor(NativeColor.Greyscale20);
            ExpiryDateLiteral.SetTextColor(NativeColor.Greyscale20);
        }
    }
}
