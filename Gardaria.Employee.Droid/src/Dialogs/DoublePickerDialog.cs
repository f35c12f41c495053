/*
 * Bottom sheet with two wheel pickers, each listing the ToString text of its item source, so each
 * picker's Value is an index into that source. The title text view acts as the confirm button.
 * Each button sets _closedByButton, dismisses the dialog and passes it to its callback, where the
 * caller reads both picker values. When the dialog is cancelable and closes any other way,
 * OnDetachedFromWindow reports it through the cancel callback.
 */
using Android.App;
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
    public sealed class DoublePickerDialog : BaseBottomSheetDialog
    {
        private readonly Action<DoublePickerDialog> _onCancel;
        private readonly Action<DoublePickerDialog> _onConfirm;
        private readonly bool _isCancelable;
        /// <summary>
        /// Set by the buttons, then read and cleared when the window detaches, so a button close is
        /// not also reported as a cancel.
        /// </summary>
        private bool _closedByButton;

        public NumberPicker FirstPicker { get; }
        public NumberPicker SecondPicker { get; }
        public IEnumerable<object> FirstItemSource { get; set; }
        public IEnumerable<object> SecondItemSource { get; set; }

        public DoublePickerDialog(
            Context context, 
            int theme, 
            string confirmText, 
            Action<DoublePickerDialog> onCancel,
            Action<DoublePickerDialog> onConfirm,
            IEnumerable<object> firstItemSource,
            IEnumerable<object> secondItemSource, 
            bool cancelable = false) : base(context, theme)
        {

            _onCancel = onCancel;
            _onConfirm = onConfirm;

            var view = LayoutInflater.Inflate(Resource.Layout.dialog_double_picker, null);

            SetContentView(view);

            _isCancelable = cancelable;
            // Also kept in a field because the detach handler needs to know whether a close
            // without buttons counts as a cancel.
            SetCancelable(cancelable);

            FirstItemSource = firstItemSource;
            SecondItemSource = secondItemSource;

            var confirmTextView = view.FindViewById<TextView>(Resource.Id.titleTxtView);
            confirmTextView.Text = confirmText;

            var cancelButton = view.FindViewById<SvgImageButton>(Resource.Id.cancelButton);

            confirmTextView.Click -= ConfirmClick;
            confirmTextView.Click += ConfirmClick;

            cancelButton.Click -= CancelClick;
            cancelButton.Click += CancelClick;

            FirstPicker = view.FindViewById<NumberPicker>(Resource.Id.firstPicker);
            FirstPicker.MinValue = 0;
            // Values run from 0 to count minus 1: three items give 0, 1 and 2, matching the labels
            // set next.
            FirstPicker.MaxValue = FirstItemSource.Count() - 1;
            // The source is enumerated by both Count and Select, so it must yield the same items
            // each time.
            FirstPicker.SetDisplayedValues(FirstItemSource.Select(c => c.ToString()).ToArray());

            SecondPicker = view.FindViewById<NumberPicker>(Resource.Id.secondPicker);
            SecondPicker.MinValue = 0;
            SecondPicker.MaxValue = SecondItemSource.Count() - 1;
            SecondPicker.SetDisplayedValues(SecondItemSource.Select(c => c.ToString()).ToArray());
        }

        /// <summary>
        /// Close dialog and return null
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event args</param>
        private void CancelClick(object sender, EventArgs e)
        {
            // Set before Dismiss so the detach handler sees a button close and does not report a
            // second cancel.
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

            _onConfirm(this);
        }

        public override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();

            // For a cancelable dialog this reports a cancel only when no button closed it.
            if (_isCancelable && !_closedByButton)
            {
                _onCancel(this);
            }

            // Cleared so a dialog shown again starts with no button close recorded.
            _closedByButton = false;
        }
    }
}
