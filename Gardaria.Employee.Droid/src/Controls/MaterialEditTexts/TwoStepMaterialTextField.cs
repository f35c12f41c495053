using System;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views.InputMethods;
using Android.Widget;

namespace Gardaria.Employee.Droid.Controls.MaterialEditTexts
{
    /// <summary>
    /// Text field for a flight designator, typed in two steps: first the flight number on the
    /// numeric keyboard, then, after the keyboard's Next key, the one-letter leg code on the
    /// letter keyboard (e.g. "1234" then "A" gives "1234A"). The text always reads as digits
    /// followed by at most one capital letter; anything else typed is dropped. Clearing the leg
    /// code goes back to the first step.
    /// </summary>
    public class TwoStepMaterialTextField : Base.MaterialEditText
    {
        private bool _isNormalizing;

        public bool IsLegCodeStep { get; private set; }

        public TwoStepMaterialTextField()
        {
            Initialize();
        }

        public TwoStepMaterialTextField(IntPtr handle, JniHandleOwnership owner) : base(handle, owner)
        {
        }

        public TwoStepMaterialTextField(Context context, IAttributeSet set) : base(context, set)
        {
            Initialize();
        }

        public TwoStepMaterialTextField(Context context, IAttributeSet set, int defStyleAttr) : base(context, set, defStyleAttr)
        {
            Initialize();
        }

        protected override void OnTextChanged()
        {
            base.OnTextChanged();

            if (_isNormalizing)
            {
                return;
            }

            var text = Text ?? string.Empty;
            var number = new string(text.TakeWhile(char.IsDigit).ToArray());
            var legCode = text.Skip(number.Length).Where(char.IsLetter).Take(1).Select(char.ToUpperInvariant).ToArray();
            var normalized = number + new string(legCode);

            if (normalized != text)
            {
                _isNormalizing = true;
                Text = normalized;
                _isNormalizing = false;
            }

            if (legCode.Length == 0 && IsLegCodeStep)
            {
                SetStep(false);
            }
            else if (legCode.Length > 0 && !IsLegCodeStep)
            {
                SetStep(true);
            }
        }

        private void Initialize()
        {
            SetStep(false);
            EditText.EditorAction -= OnEditorAction;
            EditText.EditorAction += OnEditorAction;
        }

        private void OnEditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Next on the number step moves on to the leg code; any other action is the
            // keyboard's own.
            if (!IsLegCodeStep && e.ActionId == ImeAction.Next && !string.IsNullOrEmpty(Text))
            {
                SetStep(true);
                e.Handled = true;
                return;
            }

            e.Handled = false;
        }

        private void SetStep(bool legCodeStep)
        {
            IsLegCodeStep = legCodeStep;
            EditText.InputType = legCodeStep ? InputTypes.ClassText | InputTypes.TextFlagCapCharacters : InputTypes.ClassNumber;
            EditText.ImeOptions = legCodeStep ? ImeAction.Done : ImeAction.Next;
        }
    }
}
