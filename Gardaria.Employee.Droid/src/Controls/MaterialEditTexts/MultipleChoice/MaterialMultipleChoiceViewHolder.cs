using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace Gardaria.Employee.Droid.Controls.MaterialEditTexts.MultipleChoice
{
    /// <summary>
    /// One chosen entry: a numbered title line and the entry's text under it.
    /// </summary>
    public class MaterialMultipleChoiceViewHolder : RecyclerView.ViewHolder
    {
        public MaterialMultipleChoiceViewHolder(View itemView) : base(itemView)
        {
            Title = itemView.FindViewById<TextView>(Resource.Id.chip_title);
            Text = itemView.FindViewById<TextView>(Resource.Id.chip_text);
        }

        public TextView Title { get; }

        public TextView Text { get; }
    }
}
