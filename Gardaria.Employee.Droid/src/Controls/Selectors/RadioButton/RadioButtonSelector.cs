/*
 * Shows a hint, a list of radio-button choices and an error line, and keeps the selected item in
 * step with the RadioButtonSelectorAdapter that draws the list. Items, display path and selection
 * flow from the properties into the adapter. A tap flows back from the adapter through
 * SelectedItem, which raises OnItemSelectedChanged and clears the errors. Setting Errors shows the
 * first message and tints the buttons red through the adapter's HasErrors; an empty list clears
 * both.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MvvmCross;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Util;
using Android.Widget;
using static Android.Views.ViewGroup;
using Context = Android.Content.Context;
using WelsaLin.CrossCutting;
using Google.Android.Material.RadioButton;
using AndroidX.Core.Content;
using AndroidX.AppCompat.Widget;

namespace Gardaria.Employee.Droid.Controls.Selectors.RadioButton
{
    public class RadioButtonSelector : LinearLayout
    {
        #region CustomProperties

        /// <summary>
        /// Recycler list that _adapter fills with one radio button per item.
        /// </summary>
        private MvxRecyclerView _checkBoxButtons;
        private TextView _hintTextView;
        private TextView _errorsTextView;
        private RadioButtonSelectorAdapter _adapter;
        private IEnumerable<object> _itemsSource;
        private IList<string> _errors;
        private string _error;
        private string _displayMemberPath;
        private object _selectedItem;

        public event EventHandler OnItemSelectedChanged;

        public string Hint
        {
            get 
            {
                return _hintTextView.Text;
            }
            set
            {
                _hintTextView.Text = value;
            }
        }

        public IList<string> Errors
        {
            get
            {
                return _errors;
            }
            set
            {
                _errors = value;

                // A null or empty list clears Error and HasErrors, so a fixed error leaves the
                // screen.
                if (_errors.IsNullOrEmpty())
                {
                    _adapter.HasErrors = false;
                    return;
                }

                // Only the first message is shown: for "Required" followed by "Too short", the
                // error line reads "Required".
                Error = _errors.FirstOrDefault();

                // Turns every button red when the adapter redraws its rows.
                _adapter.HasErrors = true;
            }
        }

        public string Error
        {
            get
            {
                return _error;
            }
            set
            {
                _error = value;

                _errorsTextView.Text = _error;
                // Invisible rather than Gone, so the error line keeps its space and the layout
                // does not jump as messages come and go.
                _errorsTextView.Visibility = _error.IsNullOrEmpty() ? ViewStates.Invisible : ViewStates.Visible;
            }
        }

        public IEnumerable<object> ItemsSource
        {
            get
            {
                return _itemsSource;
            }
            set
            {
                _itemsSource = value;

                // The adapter rebuilds its rows from the new sequence.
                _adapter.ItemsSource = value;
            }
        }

        public string DisplayMemberPath
        {
            get
            {
                return _displayMemberPath;
            }
            set
            {
                _displayMemberPath = value;
                // Read by the adapter as it binds each row, to pick the label text.
                _adapter.DisplayMemberPath = _displayMemberPath;
            }
        }

        /// <summary>
        /// Exposes the hint view itself, for styling beyond its text.
        /// </summary>
        public TextView HintTextView
        {
            get
            {
                return _hintTextView;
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
                // Reference comparison on object, so equal but distinct boxed values still count
                // as a change. This guard also ends the round trip when the adapter writes the
                // same value back here.
                if (_selectedItem == value)
                {
                    return;
                }

                _selectedItem = value;

                // Raised before the errors are cleared and before the adapter is told.
                OnItemSelectedChanged?.Invoke(this, null);

                // A new selection clears any shown error and the red tint.
                Errors = new List<string>();

                // Null until Initialize has run. The adapter's setter calls back into this
                // property, which returns at once because _selectedItem already equals the value.
                if (_adapter != null)
                {
                    _adapter.SelectedItem = value;
                }
            }
        }

        #endregion

        public RadioButtonSelector(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context, attrs);
        }

        public RadioButtonSelector(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(context, attrs);
        }

        /// <summary>
        /// This constructor does not call Initialize, so the views and adapter stay unset on this
        /// path.
        /// </summary>
        protected RadioButtonSelector(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected virtual void Initialize(Context context, IAttributeSet attrs = null)
        {
            var view = Inflate(Context, Resource.Layout.CheckBoxSelectorContainer, null);

            _hintTextView = view.FindViewById<TextView>(Resource.Id._title);
            _errorsTextView = view.FindViewById<TextView>(Resource.Id._error);
            _checkBoxButtons = view.FindViewById<MvxRecyclerView>(Resource.Id._radioButtons);

            _adapter = new RadioButtonSelectorAdapter(this);
            // ItemsSource is still null here; items reach the adapter when the property is set.
            _adapter.ItemsSource = ItemsSource;

            _checkBoxButtons.Adapter = _adapter;

            // The inflated layout becomes this control's child and fills its width.
            AddView(view, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
        }
    }
}
