/*
 * Builds a Material outlined text field that creates and owns its own single-line edit box, then
 * adds validation errors, a character counter and text-change notifications. Setting Errors shows
 * only the first message and toggles the floating hint, with EnableHint swapping the top padding
 * to match. Text changes go first to a virtual hook for subclasses and then to an optional command
 * that is not awaited. Every constructor except the handle one creates the edit box through
 * InitDefaultControl before any member touching EditText is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Google.Android.Material.TextField;
using MvvmCross.Commands;
using Gardaria.Employee.MVVM.Extensions;
using Xamarin.Essentials;
using AColor = Android.Graphics.Color;

namespace Gardaria.Employee.Droid.Controls.MaterialEditTexts.Base
{
    public class MaterialEditText : TextInputLayout
    {
        private List<string> _errors;
        private int? _maxCharacters;
        private int paddingTopOnHintDisabled;

        public virtual string Text
        {
            get => EditText.Text;
            set
            {
                if (EditText == null) return;
                EditText.Text = value;
            }
        }

        public int? MaxCharacters
        {
            get => _maxCharacters;
            set
            {
                _maxCharacters = value;
                // Null turns the counter off with a max length of -1. A value like 10 shows the
                // counter and caps input at 10 characters. SetFilters replaces every input filter
                // on the edit box.
                CounterMaxLength = _maxCharacters ?? -1;
                CounterEnabled = _maxCharacters != null;
                if (CounterEnabled) EditText.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(CounterMaxLength) });
                else EditText.SetFilters(new IInputFilter[] { });
            }
        }

        public IMvxCommand OnTextChangedCommand { get; set; }

        public override bool Enabled
        {
            get => base.Enabled;
            set
            {
                base.Enabled = value;
                // Disabled fields are drawn at 60% opacity.
                Alpha = Enabled ? 1 : 0.6f;
            }
        }

        public virtual List<string> Errors
        {
            get => _errors;
            set
            {
                _errors = value;
                if (_errors == null)
                {
                    if (!string.IsNullOrEmpty(Error)) Error = null;
                    EnableHint(true);
                    return;
                }

                if (!_errors.Any())
                {
                    if (!string.IsNullOrEmpty(Error)) Error = null;
                    EnableHint(true);
                    return;
                }
                // With errors and empty text the hint is turned off, so the field gets the extra
                // top padding instead.
                EnableHint(!string.IsNullOrEmpty(Text));
                var error = _errors.FirstOrDefault();
                Error = error;
            }
        }

        /// <summary>
        /// Uses the current activity as context and fills the parent's width.
        /// </summary>
        public MaterialEditText() : base(Platform.CurrentActivity, null, Resource.Style.Platform_MaterialComponents_TextField_OutlinedBox_Dense)
        {
            LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            InitDefaultControl();
        }

        /// <summary>
        /// Skips InitDefaultControl, so no edit box or defaults are set up here.
        /// </summary>
        public MaterialEditText(IntPtr handle, JniHandleOwnership owner) : base(handle, owner)
        {
        }

        public MaterialEditText(Context context, IAttributeSet set) : base(context, set, Resource.Style.Platform_MaterialComponents_TextField_OutlinedBox_Dense) => InitDefaultControl();

        /// <summary>
        /// defStyleAttr is not forwarded; the same fixed style is applied as in the other
        /// constructors.
        /// </summary>
        public MaterialEditText(Context context, IAttributeSet set, int defStyleAttr) : base(context, set, Resource.Style.Platform_MaterialComponents_TextField_OutlinedBox_Dense) => InitDefaultControl();

        private void InitDefaultControl()
        {
            CreateEditText();
            SetBackgroundColor(AColor.Transparent);
            // Read once here and used by EnableHint whenever the hint is off.
            paddingTopOnHintDisabled = Context.Resources.GetDimensionPixelSize(Resource.Dimension.material_picker_padding_top_hint_disabled);
            ErrorEnabled = true;
            HelperTextEnabled = true;
            HintEnabled = true;
            DefaultHintTextColor = AndroidX.Core.Content.ContextCompat.GetColorStateList(Context, Resource.Color.black);

            // Looked up after HelperTextEnabled is set, which is what adds the helper text view to
            // the layout.
            var helperText = FindViewById<AndroidX.AppCompat.Widget.AppCompatTextView>(Resource.Id.textinput_helper_text);
            helperText.SetCompoundDrawables(null, null, null, null);
        }

        protected virtual void CreateEditText()
        {
            var layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            var editText = new TextInputEditText(Context) { LayoutParameters = layoutParams };
            editText.SetSingleLine(true);
            editText.TextSize = 17;
            // Adding a TextInputEditText makes TextInputLayout adopt it, which is why EditText is
            // only used after this call.
            AddView(editText);
            // Unsubscribing first keeps the handlers from being attached twice if this runs again.
            EditText.FocusChange -= FocusChanged;
            EditText.FocusChange += FocusChanged;
            EditText.TextChanged -= TextChanged;
            EditText.TextChanged += TextChanged;
        }

        protected void FocusChanged(object sender, FocusChangeEventArgs e)
        {
            // Focusing an empty field clears stale errors and restores the hint.
            if (e.HasFocus && string.IsNullOrEmpty(Text)) Errors = null;
        }

        public void TextChanged(object sender, TextChangedEventArgs e)
        {
            OnTextChanged();
            // Copied to a local so that a reassignment between the check and the call has no
            // effect.
            var onTextChangedCommand = OnTextChangedCommand;
            onTextChangedCommand?.ExecuteAsyncAndForgetIfAble();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) EditText.FocusChange -= FocusChanged;
            base.Dispose(disposing);
        }

        protected virtual void OnTextChanged()
        {
        }

        public void EnableHint(bool enable)
        {
            HintEnabled = enable;
            // Padding on all sides is replaced, not only the top.
            if (HintEnabled) this.SetPadding(0, 0, 0, 0);
            else this.SetPadding(0, paddingTopOnHintDisabled, 0, 0);
        }
    }
}
