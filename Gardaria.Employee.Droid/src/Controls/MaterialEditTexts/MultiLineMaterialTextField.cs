/*
 * Builds a multi-line Material text field by overriding CreateEditText to add a CustomEditText
 * child and configure it for wrapping, growing, multi-line text input.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Google.Android.Material.TextField;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts.Base;

namespace Gardaria.Employee.Droid.Controls.MaterialEditTexts;

public class MultiLineMaterialTextField : MaterialEditText
{
    /// <summary>
    /// Uses an "as" cast, so this is null when EditText is not a CustomEditText.
    /// </summary>
    public CustomEditText MultiLineEditText => EditText as CustomEditText;

    public MultiLineMaterialTextField()
    {
        // Fills the parent's width and takes only the height its content needs.
        LayoutParameters = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent,
            ViewGroup.LayoutParams.WrapContent);
    }

    public MultiLineMaterialTextField(IntPtr handle, JniHandleOwnership owner) : base(handle, owner)
    {
    }

    public MultiLineMaterialTextField(Context context, IAttributeSet set) : base(context, set)
    {
    }

    public MultiLineMaterialTextField(Context context, IAttributeSet set, int defStyleAttr) : base(context, set,
        defStyleAttr)
    {
    }

    protected override void CreateEditText()
    {
        var layoutParams = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent,
            ViewGroup.LayoutParams.WrapContent);
        var editText = new CustomEditText(Context, null);
        AddView(editText);
        EditText.LayoutParameters = layoutParams;
        EditText.TextSize = 17;
        // Removing the handler before adding it keeps FocusChanged from being attached twice if
        // this method runs more than once.
        EditText.FocusChange -= FocusChanged;
        EditText.FocusChange += FocusChanged;
        // With the multi-line flags, the Enter key inserts a newline.
        EditText.InputType = InputTypes.TextFlagImeMultiLine | InputTypes.TextFlagMultiLine | InputTypes.ClassText;
        // Starts at one line and grows with content up to 100 lines.
        EditText.SetMinLines(1);
        EditText.SetMaxLines(100);
        EditText.Gravity = GravityFlags.Top;
        // Turning off single-line mode and horizontal scrolling makes long lines wrap.
        EditText.SetSingleLine(false);
        EditText.SetHorizontallyScrolling(false);
        EditText.ImeOptions = ImeAction.None;
        EditText.VerticalScrollBarEnabled = true;
    }
}
