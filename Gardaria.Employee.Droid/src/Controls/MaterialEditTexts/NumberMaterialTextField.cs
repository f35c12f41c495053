/*
 * Material text field that keeps a nullable double, Number, in step with its text. Setting Number
 * writes its string to Text and raises OnNumberChanged. Setting or editing Text reparses it with
 * double.TryParse and feeds the result to Number, and the equality checks in both setters stop the
 * two from calling each other endlessly. IsDecimal only switches the keyboard's input type.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Util;

namespace Gardaria.Employee.Droid.Controls.MaterialEditTexts
{
    public class NumberMaterialTextField : Base.MaterialEditText
    {
        private double? _number;

        /// <summary>
        /// This property is write-only. True adds NumberFlagDecimal so the keyboard offers a
        /// decimal point, and false goes back to whole numbers only.
        /// </summary>
        public bool IsDecimal
        {
            set
            {
                if (value)
                {
                    EditText.InputType = InputTypes.ClassNumber | InputTypes.NumberFlagDecimal;
                }
                else
                {
                    EditText.InputType = InputTypes.ClassNumber;
                }
            }
        }

        public event EventHandler OnNumberChanged;

        public double? Number
        {
            get => _number;
            set
            {
                // This check ends the Number to Text to Number round trip and prevents a duplicate
                // OnNumberChanged when the value is unchanged.
                if (_number == value)
                {
                    return;
                }
                
                _number = value;
                Text = _number?.ToString();
                OnNumberChanged?.Invoke(this, null);
            }
        }

        public override string Text
        {
            get => base.Text;
            set
            {
                // For example, setting Number to 5 writes "5" here, the parse yields 5 again, and
                // the Number setter returns at its equality check.
                if (Text == value) return;
                base.Text = value;
                // Text that does not parse, such as "abc", leaves Number unchanged here, whereas
                // OnTextChanged sets it to null.
                if (double.TryParse(Text, out double result))
                {
                    Number = result;
                }
            }
        }

        public NumberMaterialTextField()
        {
            Initialize();
        }

        public NumberMaterialTextField(IntPtr handle, JniHandleOwnership owner) : base(handle, owner)
        {
        }

        public NumberMaterialTextField(Context context, IAttributeSet set) : base(context, set)
        {
            Initialize();
        }

        public NumberMaterialTextField(Context context, IAttributeSet set, int defStyleAttr) : base(context, set,
            defStyleAttr)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The keyboard is integer-only until IsDecimal is set to true.
            EditText.InputType = InputTypes.ClassNumber;
        }

        protected override void OnTextChanged()
        {
            base.OnTextChanged();
            // double.TryParse uses the current culture, so "1,5" gives 1.5 where the comma is the
            // decimal separator, and empty text gives null.
            if (double.TryParse(Text, out var result))
            {
                Number = result;
            }
            else
            {
                Number = null;
            }
        }
    }
}
