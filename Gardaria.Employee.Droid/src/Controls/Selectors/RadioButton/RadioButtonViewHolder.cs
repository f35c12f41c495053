/*
 * Holds one radio-button row for RadioButtonSelectorAdapter, caching the MaterialRadioButton with
 * id _radioButton from the inflated item view so binding can set its text, tint, checked state and
 * click handler.
 */
using Android.Views;
using Google.Android.Material.RadioButton;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Gardaria.Employee.Droid.Controls.Selectors.RadioButton
{
    public class RadioButtonViewHolder : MvxRecyclerViewHolder
    {
        public MaterialRadioButton RadioButton { get; set; }

        public RadioButtonViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
            RadioButton = itemView.FindViewById<MaterialRadioButton>(Resource.Id._radioButton);
        }
    }
}
