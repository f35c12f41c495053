/*
 * Text field whose tap opens a WheelPickerDialog listing every integer from From to To inclusive,
 * and whose text shows the chosen number. BuildList rebuilds that list whenever From or To changes
 * and again on each tap, storing it in _itemSource. ClosePicker, passed for both dialog callbacks,
 * maps the wheel position back through _itemSource into SelectedNumber. SelectedNumber then
 * updates the text and raises OnSelectedNumberChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts.Base;
using Gardaria.Employee.Droid.Dialogs;
using Xamarin.Essentials;

namespace Gardaria.Employee.Droid.Controls.MaterialEditTexts
{
    public class NumberWheelMaterialPicker : MaterialEditText
    {
        private int? _selectedNumber;
        private int _from;
        private int _to;
        /// <summary>
        /// This holds the list from the most recent BuildList call, which ClosePicker uses to turn
        /// a wheel index into a number.
        /// </summary>
        private IEnumerable<int> _itemSource;

        public event EventHandler OnSelectedNumberChanged;

        public int? SelectedNumber
        {
            get => _selectedNumber;
            set
            {
                _selectedNumber = value;
                // A null value gives null text, and the event fires on every assignment, even when
                // the value is unchanged.
                Text = _selectedNumber?.ToString();
                OnSelectedNumberChanged?.Invoke(this, null);
            }
        }

        public int From
        {
            get => _from;
            set
            {
                _from = value;
                // Each bound rebuilds the list on its own. For example, setting From to 5 while To
                // is still 0 gives an empty list until To is set.
                BuildList();
            }
        }

        public int To
        {
            get => _to;
            set
            {
                _to = value;
                BuildList();
            }
        }

        public NumberWheelMaterialPicker()
        {
            InitializeControl();
        }

        public NumberWheelMaterialPicker(IntPtr handle, JniHandleOwnership owner) : base(handle, owner)
        {
        }

        public NumberWheelMaterialPicker(Context context, IAttributeSet set) : base(context, set)
        {
            InitializeControl();
        }

        public NumberWheelMaterialPicker(Context context, IAttributeSet set, int defStyleAttr) : base(context, set,
            defStyleAttr)
        {
            InitializeControl();
        }

        private void InitializeControl()
        {
            // With focus off, no keyboard opens and numbers come only from the dialog. This field
            // loads no icon.
            EditText.Focusable = false;
            EditText.Clickable = true;
            EditText.Click -= ShowPickerDialog;
            EditText.Click += ShowPickerDialog;
        }

        private void ShowPickerDialog(object sender, EventArgs e)
        {
            Activity activity = Platform.CurrentActivity;
            WheelPickerDialog dialog = new WheelPickerDialog(activity,
                Resource.Style.my_dialog,
                "OK",
                ClosePicker,
                ClosePicker,
                BuildList());
            dialog.Show();
        }

        private IEnumerable<object> BuildList()
        {
            List<int> list = new List<int>();
            // Both ends are included, so From 1 and To 3 give 1, 2 and 3. A To below From gives an
            // empty list.
            for (int index = From; index <= To; index++)
            {
                list.Add(index);
            }

            _itemSource = list;
            // The numbers are boxed to object for the dialog, while _itemSource keeps the typed
            // list for ClosePicker.
            return list.Cast<Object>();
        }

        private void ClosePicker(WheelPickerDialog dialog)
        {
            // The wheel value is a zero-based index, so From 5 with index 2 gives 7. An index past
            // the list's end makes ElementAt throw ArgumentOutOfRangeException.
            SelectedNumber = _itemSource.ElementAt(dialog.Picker.Value);
        }
    }
}
