/*
 * Feeds a RecyclerView with one chip row per item, titled with TitleHeader and a running number.
 * Each row's text is read by reflection through DisplayMemberPath. Assigning Items refreshes every
 * row and raises OnSizeChangeEvent, so listeners can react to the new count.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace Gardaria.Employee.Droid.Controls.MaterialEditTexts.MultipleChoice
{
    public class MaterialMultipleChoiceAdapter : RecyclerView.Adapter
    {
        public event System.EventHandler OnSizeChangeEvent;

        public string DisplayMemberPath { get; set; }
        public string TitleHeader { get; set; }
        private IEnumerable<object> _items;
        public IEnumerable<object> Items
        {
            get => _items;
            set
            {
                _items = value;
                NotifyDataSetChanged();
                // The event carries null arguments, so only the sender is meaningful.
                OnSizeChangeEvent?.Invoke(this, null);
            }
        }

        public MaterialMultipleChoiceAdapter()
        {
        }

        /// <summary>
        /// A null Items collection shows no rows.
        /// </summary>
        public override int ItemCount => Items?.Count()??0;
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context)?.Inflate(Resource.Layout.multiple_choice_auto_complete_chip_layout, parent, false);
            return new MaterialMultipleChoiceViewHolder(itemView);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = (MaterialMultipleChoiceViewHolder)holder;
            var item = Items.ElementAt(position);
            // Numbering starts at 1. With TitleHeader Passenger, position 0 reads Passenger # 1.
            viewHolder.Title.Text = $"{TitleHeader} # {position + 1}";
            // A missing property or a null property value leaves the text null.
            viewHolder.Text.Text = item.GetType().GetProperty(DisplayMemberPath)?.GetValue(item)?.ToString();
        }
    }
}
