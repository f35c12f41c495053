/*
 * Renders one Hil record in a deferreds list. The constructor sets fixed labels, and once a
 * DataContext arrives the bindings fill in the MelItem, CdlItem, defect description, category and
 * expected date values. MelItem, CdlItem and Category are also converted by
 * ObjectNullToBoolConverter into the holder's own Has… properties, whose setters show or hide each
 * label with its value. IsExpirated flows into ExpiratedColor, whose setter recolors the expiry
 * label and value.
 */
using Android.Views;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Calendar.Activities;
using Gardaria.Employee.Droid.Utils;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Notify.Resources;
using WelsaLin.Domain.Calendar.ValueObject.Deferreds;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Calendar.Activities
{
    public class Hil1ViewHolder : MvxRecyclerViewHolder
    {
        #region Private Variables

        /// <summary>
        /// These are backing values for the bound properties below. They only remember the last
        /// binding push; the visual change happens in each setter.
        /// </summary>
        private bool _isExpired;
        private bool _hasMelItem;
        private bool _hasCdlItem;
        private bool _hasCategory;

        #endregion
        #region Public Properties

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
        /// Bound directly to IsExpirated with no converter. Each set recolors both expiry views, so
        /// a reused row switches back to the normal color when the new item is not expired.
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
        /// <summary>
        /// HasCategory, HasCdlItem and HasMelItem each receive the converted value of their source
        /// property, and their setters toggle a label and value pair.
        /// </summary>
        public bool HasCategory
        {
            get => _hasCategory;
            set
            {
                _hasCategory = value;
                HandleCategotyVisibility(_hasCategory);
            }
        }
        public bool HasCdlItem
        {
            get => _hasCdlItem;
            set
            {
                _hasCdlItem = value;
                HandleCdlItemVisibility(_hasCdlItem);
            }
        }
        public bool HasMelItem
        {
            get => _hasMelItem;
            set
            {
                _hasMelItem = value;
                HandleMelItemVisibility(_hasMelItem);
            }
        }

        #endregion
        #region Constructors

        /// <summary>
        /// Every view found below is used without a null check, so the item layout must provide all
        /// of these ids.
        /// </summary>
        public Hil1ViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
            MelItemLiteral = itemView.FindViewById<TextView>(Resource.Id.mel_item_Literal);
            MelItemLiteral.Text = AppResources.Calendar_Activity_Flight_Deferred_Cell_Mel_Item_Literal;

            CdlItemLiteral = itemView.FindViewById<TextView>(Resource.Id.CDL_item_Literal);
            CdlItemLiteral.Text = AppResources.Calendar_Activity_Flight_Deferred_Cell_CDL_Item_Literal;

            DefectDescriptionLiteral = itemView.FindViewById<TextView>(Resource.Id.defect_description_Literal);
            DefectDescriptionLiteral.Text = AppResources.Calendar_Activity_Flight_Deferred_Cell_Defect_Description_Literal;

            CategoryLiteral = itemView.FindViewById<TextView>(Resource.Id.category_Literal);
            CategoryLiteral.Text = AppResources.Calendar_Activity_Flight_Deferred_Cell_Category_Literal;

            ExpiryDateLiteral = itemView.FindViewById<TextView>(Resource.Id.expiryDate_literal);
            ExpiryDateLiteral.Text = AppResources.Calendar_Activity_Flight_Deferred_Cell_Expiry_Date_Literal;

            // The Mel, CDL and category value views get their visibility only from the Has…
            // setters. Until the first DataContext is applied they keep the layout's default.
            MelItemValue = itemView.FindViewById<TextView>(Resource.Id.mel_item_Value);
            CdlItemValue = itemView.FindViewById<TextView>(Resource.Id.CDL_item_Value);
            DefectDescriptionValue = itemView.FindViewById<TextView>(Resource.Id.defect_description_Value);
            CategoryValue = itemView.FindViewById<TextView>(Resource.Id.category_Value);
            ExpiryDateValue = itemView.FindViewById<TextView>(Resource.Id.expiryDate_value);

            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<Hil1ViewHolder, Hil>();
                // MelItem feeds both the text here and, through ObjectNullToBoolConverter,
                // HasMelItem, so the label and value are shown or hidden together by that
                // converted value.
                set.Bind(MelItemValue)
                    .For(v => v.Text)
                    .To(vm => vm.MelItem);

                set.Bind(this)
                    .For(v => v.HasMelItem)
                    .To(vm => vm.MelItem)
                    .WithConversion<ObjectNullToBoolConverter>();

                set.Bind(CdlItemValue)
                    .For(v => v.Text)
                    .To(vm => vm.CdlItem);

                set.Bind(this)
                    .For(v => v.HasCdlItem)
                    .To(vm => vm.CdlItem)
                    .WithConversion<ObjectNullToBoolConverter>();

                set.Bind(DefectDescriptionValue)
                    .For(v => v.Text)
                    .To(vm => vm.DefectDescription);

                set.Bind(CategoryValue)
                    .For(v => v.Text)
                    .To(vm => vm.Category);

                // The format string gives a two-digit day, the full month name and a two-digit
                // year, separated by hyphens.
                set.Bind(ExpiryDateValue)
                    .For(v => v.Text)
                    .To(vm => vm.ExpectedDate)
                    .WithConversion<DateTimeToStringFormatConverter>("dd-MMMM-yy");

                // A plain bool-to-bool binding that lets the setter handle both colors.
                set.Bind(this)
                    .For(v => v.ExpiratedColor)
                    .To(vm => vm.IsExpirated);


                // Category is checked with ObjectNullToBoolConverter here, so the category pair
                // follows that converter's result.
                set.Bind(this)
                    .For(v => v.HasCategory)
                    .To(vm => vm.Category)
                    .WithConversion<ObjectNullToBoolConverter>();

                set.Apply();
            });
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Gone, rather than Invisible, lets the hidden rows take no space in the cell.
        /// </summary>
        private void HandleMelItemVisibility(bool hasMelItem)
        {
            if (hasMelItem)
            {
                MelItemLiteral.Visibility = ViewStates.Visible;
                MelItemValue.Visibility = ViewStates.Visible;
            }
            else
            {
                MelItemLiteral.Visibility = ViewStates.Gone;
                MelItemValue.Visibility = ViewStates.Gone;
            }
        }
        private void HandleCdlItemVisibility(bool hasCdlItem)
        {
            if (hasCdlItem)
            {
                CdlItemLiteral.Visibility = ViewStates.Visible;
                CdlItemValue.Visibility = ViewStates.Visible;
            }
            else
            {
                CdlItemLiteral.Visibility = ViewStates.Gone;
                CdlItemValue.Visibility = ViewStates.Gone;
            }
        }
        private void HandleCategotyVisibility(bool hasCategory)
        {
            if (hasCategory)
            {
                CategoryLiteral.Visibility = ViewStates.Visible;
                CategoryValue.Visibility = ViewStates.Visible;
            }
            else
            {
                CategoryLiteral.Visibility = ViewStates.Gone;
                CategoryValue.Visibility = ViewStates.Gone;
            }
        }
        /// <summary>
        /// Both branches set both views because a reused holder would otherwise keep the expired
        /// color from an earlier item. The expired color is parsed from a fixed hex string on each
        /// call, and the normal color comes from NativeColor.Greyscale20.
        /// </summary>
        private void SetExpiratedColor(bool isExpired)
        {
            if (isExpired)
            {
                ExpiryDateValue.SetTextColor(Android.Graphics.Color.ParseColor("#D2460C"));
                ExpiryDateLiteral.SetTextColor(Android.Graphics.Color.ParseColor("#D2460C"));
            }
            else
            {
                ExpiryDateValue.SetTextColor(NativeColor.Greyscale20);
                ExpiryDateLiteral.SetTextColor(NativeColor.Greyscale20);
            }
        }


        #endregion
    }
}
