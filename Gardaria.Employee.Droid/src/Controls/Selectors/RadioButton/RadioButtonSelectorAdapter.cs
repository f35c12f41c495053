/*
 * Binds each item of the selector's list to a radio-button row and keeps one selection shared with
 * the owning RadioButtonSelector. Binding sets a row's label from DisplayMemberPath, its checked
 * state from SelectedItem and its tint from HasErrors. It also attaches a click handler that
 * records the tapped item. SelectedItem and HasErrors both push their changes to the selector and
 * call NotifyDataSetChanged, so every visible row is rebound with the new state.
 */
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;
using System.Collections.Generic;
using System.Reflection;
using WelsaLin.CrossCutting;

namespace Gardaria.Employee.Droid.Controls.Selectors.RadioButton
{
    public class RadioButtonSelectorAdapter : MvxRecyclerAdapter
    {
        #region CustomProperties

        private bool _hasErrors;
        private RadioButtonSelector _radioButtonSelector;
        private RadioButtonViewHolder _selectedViewHolder;
        private object _selectedItem;
        /// <summary>
        /// The latest click handler for each holder, kept so a rebind can detach it before
        /// attaching the handler for the new item.
        /// </summary>
        private readonly Dictionary<RadioButtonViewHolder, EventHandler> _clickHandlers = new Dictionary<RadioButtonViewHolder, EventHandler>();

        /// <summary>
        /// Name of the property read from each item for its label; null or empty uses the item's
        /// ToString.
        /// </summary>
        public string DisplayMemberPath { get; set; }

        public bool HasErrors
        {
            get
            {
                return _hasErrors;
            }
            set
            {
                _hasErrors = value;
                // Clearing errors also empties the selector's error text; setting them leaves that
                // text to the selector.
                if (!_hasErrors)
                {
                    _radioButtonSelector.Error = null;
                }
                // Redraws all rows so the tint chosen in ApplyStyles follows the new value.
                NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// The holder last checked by a tap; it is unchecked on the next tap.
        /// </summary>
        public RadioButtonViewHolder SelectedViewHolder
        {
            get
            {
                return _selectedViewHolder;
            }
            set
            {
                _selectedViewHolder = value;
            }
        }

        public object SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                if (_selectedItem == value)
                {
                    return;
                }

                _selectedItem = value;
                // Pushes the choice to the selector, which raises its change event and clears
                // errors; the selector's own guard stops it from writing back here.
                _radioButtonSelector.SelectedItem = _selectedItem;
                NotifyDataSetChanged();
            }
        }

        #endregion

        public RadioButtonSelectorAdapter(RadioButtonSelector control)
        {
            _radioButtonSelector = control;
        }

        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Each row gets its own binding context, reusing the adapter's inflater holder when
            // the adapter has a binding context.
            MvxAndroidBindingContext context = new MvxAndroidBindingContext(parent.Context, BindingContext?.LayoutInflaterHolder);
            View item = InflateViewForHolder(parent, Resource.Layout.CheckBoxSelectorItem, context);

            return new RadioButtonViewHolder(item, context);
        }

        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            // Holders of any other type are left unbound.
            if (holder is not RadioButtonViewHolder viewHolder)
            {
                return;
            }

            var item = GetItem(position);

            // The handler from the previous bind is removed, so a recycled holder keeps only the
            // handler for its current item.
            if (_clickHandlers.TryGetValue(viewHolder, out EventHandler oldHandler))
            {
                viewHolder.RadioButton.Click -= oldHandler;
            }
            // Captures this item, so a tap reports the item bound at the time of this bind.
            EventHandler handler = (sender, e) => OnRadioButtonClick(viewHolder, item);
            _clickHandlers[viewHolder] = handler;
            viewHolder.RadioButton.Click += handler;

            // Uses Equals rather than reference identity, so an item equal to SelectedItem shows
            // as checked. A null item keeps whatever Checked state the holder already had.
            if (item != null)
            {
                viewHolder.RadioButton.Checked = item.Equals(SelectedItem);
            }

            ApplyStyles(viewHolder, item);
        }

        #region Methods

        private void ApplyStyles(RadioButtonViewHolder viewHolder, object item)
        {
            // With DisplayMemberPath set, the item must have a public property of that name, or
            // this throws; a null value leaves the text null.
            viewHolder.RadioButton.Text = DisplayMemberPath.IsNullOrEmpty() ? item.ToString() : item.GetType().GetProperty(DisplayMemberPath).GetValue(item)?.ToString();
            if (HasErrors)
            {
                viewHolder.RadioButton.SupportButtonTintList = Android.Content.Res.ColorStateList.ValueOf(Android.Graphics.Color.Red);
                return;
            }
            // The normal tint comes from the gray_line color resource.
            viewHolder.RadioButton.SupportButtonTintList = ContextCompat.GetColorStateList(_radioButtonSelector.Context, Resource.Color.gray_line);
        }

        /// <summary>
        /// Order matters: setting HasErrors to false clears the error and redraws, then
        /// SelectedItem updates the selector. Only after that are the Checked states of the two
        /// rows flipped, so the tap shows at once.
        /// </summary>
        private void OnRadioButtonClick(RadioButtonViewHolder viewHolder, object item)
        {
            HasErrors = false;
            SelectedItem = item;

            // Null before the first tap.
            if (SelectedViewHolder != null)
            {
                SelectedViewHolder.RadioButton.Checked = false;
            }
            viewHolder.RadioButton.Checked = true;

            SelectedViewHolder = viewHolder;

        }

        #endregion
    }
}
