/*
 * Bottom sheet with one wheel picker listing the ToString text of its item source, so Picker.Value
 * is an index into ItemSource. The title text view acts as the confirm button. Each button records
 * that it closed the dialog, dismisses it and passes the dialog to its callback, where the caller
 * reads the picker. For a cancelable dialog, OnDetachedFromWindow turns any other close into a
 * cancel callback.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Droid.Controls;
using Gardaria.Employee.Droid.Dialogs.Base;

namespace Gardaria.Employee.Droid.Dialogs
{
    public class WheelPickerDialog : BaseBottomSheetDialog
    {
        private readonly Action<WheelPickerDialog> _onCancel;
        private readonly Action<WheelPickerDialog> _onConfirm;
        private readonly bool _isCancelable;
        private bool _closedByButton;

        public NumberPicker Picker { get; }
        public IEnumerable<object> ItemSource { get; set; }

        public WheelPickerDialog(
            Context context, 
            int theme, 
            string confirmText, 
            Action<WheelPickerDialog> onCancel,
            Action<WheelPickerDialog> onConfirm,
            IEnumerable<object> itemSource, 
            bool cancelable = false) : base(context, theme)
        {

            _onCancel = onCancel;
            _onConfirm = onConfirm;

            var view = LayoutInflater.Inflate(Resource.Layout.dialog_wheel, null);

            SetContentView(view);

            _isCancelable = cancelable;
            // Also kept in a field, since the detach handler reports other closes only for
            // cancelable dialogs.
            SetCancelable(cancelable);

            ItemSource = itemSource;

            var confirmTextView = view.FindViewById<TextView>(Resource.Id.titleTxtView);
            confirmTextView.Text = confirmText;

            var cancelButton = view.FindViewById<SvgImageButton>(Resource.Id.cancelButton);

            confirmTextView.Click -= ConfirmClick;
            confirmTextView.Click += ConfirmClick;

            cancelButton.Click -= CancelClick;
            cancelButton.Click += CancelClick;

            Picker = view.FindViewById<NumberPicker>(Resource.Id.firstPicker);
            Picker.MinValue = 0;
            // Two items give values 0 and 1; ItemSource is enumerated here and again by Select, so
            // it must yield the same items both times.
            Picker.MaxValue = ItemSource.Count() - 1;
            Picker.SetDisplayedValues(ItemSource.Select(c => c.ToString()).ToArray());
        }

        /// <summary>
        /// Close dialog and return null
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event args</param>
        private void CancelClick(object sender, EventArgs e)
        {
            // Set before Dismiss so the detach handler does not add a second cancel report.
            _closedByButton = true;
            Dismiss();
            _onCancel(this);
        }

        /// <summary>
        /// Confirm dialog and return time selected
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event args</param>
        private void ConfirmClick(object sender, EventArgs e)
        {
            _closedByButton = true;
            Dismiss();

            // Runs after Dismiss, with the dialog passed in so the callback can read Picker.Value.
            _onConfirm(this);
        }

        public override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();

            // Reports a cancel only when a cancelable dialog closes without a confirm or button
            // cancel, such as a back press or outside tap.
            if (_isCancelable && !_closedByButton)
            {
                _onCancel(this);
            }
            // Cleared so the next showing starts without a recorded button close.
            _closedByButton = false;
        }
    }
}
