/*
 * Android text field that wraps an AppCompatAutoCompleteTextView and suggests items from
 * ItemsSource, showing and matching each item by the property named in DisplayMemberPath, read
 * through reflection. Setting ItemsSource builds a new adapter from the current Template and
 * DisplayMemberPath, so those should be set first. SelectedItem and Text are kept in step: setting
 * SelectedItem writes Text, and tapping a suggestion looks up the matching item, sets SelectedItem
 * and raises OnItemSelectedChanged.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Gardaria.Employee.Forms.Controls.Material;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts.Base;
using Android.Runtime;
using Android.Util;

namespace Gardaria.Employee.Droid.Controls.MaterialEditTexts.AutoComplete
{
    public class AutoCompleteMaterialTextField : MaterialEditText
    {
        IEnumerable<object> _itemsSource;
        object _selectedItem;

        public AutoCompleteMaterialTextField()
        {

        }

        public AutoCompleteMaterialTextField(IntPtr handle, JniHandleOwnership owner) : base(handle, owner)
        {
        }

        public AutoCompleteMaterialTextField(Context context, IAttributeSet set) : base(context, set)
        {
        }

        public AutoCompleteAdapter AutoCompleteAdapter { get; set; }

        public AppCompatAutoCompleteTextView AutoComplete
        {
            get
            {
                // The as cast yields null when EditText is any other type, so ItemsSource and
                // Dispose depend on the view that CreateEditText builds.
                return EditText as AppCompatAutoCompleteTextView;
            }
        }

        public IEnumerable<object> ItemsSource
        {
            get => _itemsSource;
            set
            {
                _itemsSource = value;
                // A new adapter is built on every assignment, taking the current Template and
                // DisplayMemberPath; a null source passes a null list.
                AutoCompleteAdapter = new AutoCompleteAdapter(Context, Template, DisplayMemberPath, value?.ToList(), OnItemFound);
                AutoComplete.Adapter = AutoCompleteAdapter;
            }
        }


        public AutoCompleteTemplateEnum Template { get; set; }

        public object SelectedItem
        {
            get => _selectedItem;
            set
            {
                // This is reference equality, so a different instance with the same display text
                // still rewrites Text.
                if (_selectedItem == value)
                    return;

                _selectedItem = value;

                if (_selectedItem == null)
                {
                    Text = string.Empty;
                    return;
                }

                // The property is looked up on the runtime type of the item; if no property has
                // that name, Text becomes null.
                Text = _selectedItem?.GetType().GetProperty(DisplayMemberPath)?.GetValue(_selectedItem).ToString();
            }
        }

        public string DisplayMemberPath { get; set; }

        protected override void CreateEditText()
        {
            var editText = new AppCompatAutoCompleteTextView(Context);

            var layoutParams = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
            // A threshold of 1 shows suggestions as soon as one character is typed.
            editText.Threshold = 1;
            editText.LayoutParameters = layoutParams;
            editText.SetSingleLine(true);
            editText.TextSize = 17f;


            editText.ItemClick -= OnSelectedObject;
            editText.ItemClick += OnSelectedObject;

            editText.FocusChange -= FocusChanged;
            editText.FocusChange += FocusChanged;

            editText.TextChanged -= TextChanged;
            editText.TextChanged += TextChanged;

            // The new view is added as a child of this control and fills its width.
            AddView(editText);
        }

        // given a valid Text, I need to find the related Item
        private void OnItemFound()
        {
            // Called back through the adapter. Matching ignores case, as the filter does, so if
            // nothing matches, SelectedItem becomes null, which also clears Text.
            SelectedItem = _itemsSource.FirstOrDefault(s => string.Equals(s.GetType().GetProperty(DisplayMemberPath).GetValue(s).ToString(), Text, StringComparison.CurrentCultureIgnoreCase));
        }

        // given a valid Item, I need to update the Text
        // so I can show him what he selects
        private void OnSelectedObject(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Position indexes the adapter's current list, so this is the display text of the
            // tapped row.
            var textSelected = AutoCompleteAdapter.GetItem(e.Position);

            //find the Item
            var itemSelected = ItemsSource.FirstOrDefault(i =>
            {
                var textOnItem = i.GetType().GetProperty(DisplayMemberPath).GetValue(i);
                // String equality is ordinal and case-sensitive, and when several items share a
                // display text, the first one wins.
                return (string)textOnItem == (string)textSelected;
            });

            //Update SelectedItem => When SelectedItem is updated it will update automatically Text
            SelectedItem = itemSelected;

            //invoke the receiver so the user of the control know the current Selected Itm
            OnItemSelectedChanged?.Invoke(this, null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                AutoComplete.ItemClick -= OnSelectedObject;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Raised only on a tap, with null event args; read SelectedItem for the value, because
        /// setting SelectedItem in code does not raise it.
        /// </summary>
        public event EventHandler OnItemSelectedChanged;
    }
}
