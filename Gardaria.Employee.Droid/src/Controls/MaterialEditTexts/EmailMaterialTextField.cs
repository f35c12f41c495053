/*
 * Material text field that sets its inner EditText's input type to the email-address variation so
 * the keyboard suits email entry. Every constructor except the JNI handle one applies it.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Util;

namespace Gardaria.Employee.Droid.Controls.MaterialEditTexts
{
    public class EmailMaterialTextField : Base.MaterialEditText
    {
        public EmailMaterialTextField()
        {
            Initialize();
        }

        public EmailMaterialTextField(IntPtr handle, JniHandleOwnership owner) : base(handle, owner)
        {
        }

        public EmailMaterialTextField(Context context, IAttributeSet set) : base(context, set)
        {
            Initialize();
        }

        public EmailMaterialTextField(Context context, IAttributeSet set, int defStyleAttr) : base(context, set,
            defStyleAttr)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The assignment replaces any input type set earlier by the base class or by layout
            // attributes.
            EditText.InputType = InputTypes.TextVariationEmailAddress;
        }
    }
}
