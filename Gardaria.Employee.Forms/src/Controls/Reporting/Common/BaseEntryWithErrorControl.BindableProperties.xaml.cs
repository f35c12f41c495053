/*
 * Declares the bindable properties of the entry-with-error control so that XAML and bindings can
 * set them. Many of the properties have propertyChanged callbacks that copy the new value into the
 * control's child views, such as EntryControl, PlaceHolderLabel, ErrorLabel, CheckImage, NextImage
 * and Buttons. Those children then track the bindable value without extra wiring. IsReporting and
 * IsNextIconVisible each check the other in their callbacks, so IsReportingNavigationAvailable
 * becomes true whichever of the two is set true last. Callbacks that change icon or button
 * visibility then call RereshControlConstraints so the layout is recomputed.
 */
using MvvmCross.Commands;
using System;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Reporting.Common
{
    public partial class BaseEntryWithErrorControl : BaseEntry
    {
        #region Fields

        /// <summary>
        /// Two-way, so edits made inside the control flow back to the bound source. The default is
        /// a single space, not an empty string, and each change is handled by
        /// HelpTextPropertyChanged.
        /// </summary>
        public static readonly BindableProperty HelpTextProperty = BindableProperty.Create("HelpText",
            typeof(String),
            typeof(BaseEntryWithErrorControl),
            " ",
            BindingMode.TwoWay,
            propertyChanged: HelpTextPropertyChanged);

        /// <summary>
        /// Same shape as HelpText: two-way, a single-space default, and changes are routed to
        /// ErrorTextPropertyChanged.
        /// </summary>
        public static readonly BindableProperty ErrorTextProperty = BindableProperty.Create(nameof(ErrorText),
            typeof(String),
            typeof(BaseEntryWithErrorControl),
            " ",
            BindingMode.TwoWay,
            propertyChanged: ErrorTextPropertyChanged);

        /// <summary>
        /// Forwards the keyboard to EntryControl. The `as Keyboard` cast gives null for a value of
        /// any other type.
        /// </summary>
        public static readonly BindableProperty KeyboardTypeProperty = BindableProperty.Create(nameof(KeyboardType),
            typeof(Keyboard),
            typeof(BaseEntryWithErrorControl),
            Keyboard.Default,
            BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                (bindable as BaseEntryWithErrorControl).EntryControl.Keyboard = newValue as Keyboard;
            });

        /// <summary>
        /// Applies one color to both the floating placeholder label and the entry's own
        /// placeholder, so the two always match. The default is the gray #999999.
        /// </summary>
        public static readonly BindableProperty PlaceholderColorProperty = BindableProperty.Create(nameof(PlaceholderColor),
            typeof(Color),
            typeof(BaseEntryWithErrorControl),
            Color.FromHex("#999999"),
            BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                (bindable as BaseEntryWithErrorControl).PlaceHolderLabel.TextColor = (Color)newValue;
                (bindable as BaseEntryWithErrorControl).EntryControl.PlaceholderColor = (Color)newValue;
            });

        /// <summary>
        /// The default is three spaces, and each change is copied into EntryControl.Placeholder.
        /// </summary>
        public static readonly BindableProperty PlaceholderTextProperty = BindableProperty.Create(nameof(PlaceholderText),
            typeof(string),
            typeof(BaseEntryWithErrorControl),
            "   ",
            BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                (bindable as BaseEntryWithErrorControl).EntryControl.Placeholder = newValue as string;
            });

        /// <summary>
        /// LineColor, LineColorFocused and LineColorError are the normal, focused and error colors
        /// of the line. None of the three has a callback, so setting one only stores the value.
        /// </summary>
        public static readonly BindableProperty LineColorProperty = BindableProperty.Create(nameof(LineColor),
            typeof(Color),
            typeof(BaseEntryWithErrorControl),
            Color.FromHex("#dddddd"),
            BindingMode.OneWay);

        public static readonly BindableProperty LineColorFocusedProperty = BindableProperty.Create(nameof(LineColorFocused),
            typeof(Color),
            typeof(BaseEntryWithErrorControl),
            Color.FromHex("#ffcc00"),
            BindingMode.OneWay);

        public static readonly BindableProperty LineColorErrorProperty = BindableProperty.Create(nameof(LineColorError),
            typeof(Color),
            typeof(BaseEntryWithErrorControl),
            Color.FromHex("#d4470f"),
            BindingMode.OneWay);

        /// <summary>
        /// Registered under the PlaceholderMask name with a null default and no callback.
        /// </summary>
        public static readonly BindableProperty PlaceholderMaskTextProperty = BindableProperty.Create(nameof(PlaceholderMask),
            typeof(String),
            typeof(BaseEntryWithErrorControl),
            null,
            BindingMode.OneWay);

        /// <summary>
        /// Propiedad para saber con TRUE que el control está en el foco
        /// </summary>
        public static readonly BindableProperty IsEntryFocusedProperty = BindableProperty.Create(nameof(IsEntryFocused),
            typeof(bool),
            typeof(BaseEntryWithErrorControl),
            false,
            BindingMode.OneWay,
            null,
            propertyChanged: (bindable, oldValue, newValue) =>
                {
                    // Setting true calls Focus and false calls Unfocus, so the property drives
                    // real focus. Xamarin.Forms fires propertyChanged only when the value actually
                    // changes, so setting true twice in a row does not refocus the entry.
                    if ((bool)newValue)
                        (bindable as BaseEntryWithErrorControl).EntryControl.Focus();
                    else
                    {
                        (bindable as BaseEntryWithErrorControl).EntryControl.Unfocus();
                    }
                });

        /// <summary>
        /// Has no callback of its own. It is only raised to true by the IsReporting and
        /// IsNextIconVisible callbacks, and nothing shown here resets it to false.
        /// </summary>
        public static readonly BindableProperty IsReportingNavigationAvailableProperty = BindableProperty.Create(nameof(IsReportingNavigationAvailable),
            typeof(Boolean),
            typeof(BaseEntryWithErrorControl),
            false,
            BindingMode.OneWay);
        /// <summary>
        /// Indica si el control está en modo reporting
        /// </summary>
        public static readonly BindableProperty IsReportingProperty = BindableProperty.Create(nameof(IsReporting),
            typeof(Boolean),
            typeof(BaseEntryWithErrorControl),
            false,
            BindingMode.OneWay,
            null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                // Dereferenced without a null check, so the callback assumes the bindable object
                // is this control type.
                var entryWithError = (bindable as BaseEntryWithErrorControl);
                // Both flags must be true. For example, with IsNextIconVisible left at its default
                // of true, setting IsReporting to true enables navigation, while setting it to
                // false leaves the flag unchanged.
                if (entryWithError.IsNextIconVisible && (bool)newValue)
                {
                    entryWithError.IsReportingNavigationAvailable = true;
                }
            });

        /// <summary>
        /// The entry kind, defaulting to EntryType.None, stored without a callback.
        /// </summary>
        public static readonly BindableProperty EntryTypeValueProperty = BindableProperty.Create(nameof(EntryTypeValue),
            typeof(EntryType),
            typeof(BaseEntryWithErrorControl),
            EntryType.None,
            BindingMode.OneWay);

        public static readonly BindableProperty IsCheckIconVisibleProperty = BindableProperty.Create(nameof(IsCheckIconVisible),
            typeof(Boolean),
            typeof(BaseEntryWithErrorControl),
            true,
            BindingMode.OneWay,
            null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var entryWithError = (bindable as BaseEntryWithErrorControl);
                // Shows or hides the check icon directly from the new value.
                entryWithError.CheckImage.IsVisible = (bool)newValue;
                // Hiding or showing the icon changes the space the entry can use, so the
                // constraints are refreshed after the visibility change.
                RereshControlConstraints(entryWithError);
            });

        public static readonly BindableProperty IsNextIconVisibleProperty = BindableProperty.Create(nameof(IsNextIconVisible),
            typeof(Boolean),
            typeof(BaseEntryWithErrorControl),
            true,
            BindingMode.OneWay,
            null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var entryWithError = (bindable as BaseEntryWithErrorControl);

                // Mirrors the IsReporting callback, so the order in which the two flags are set
                // does not matter.
                if (entryWithError.IsReporting && (bool)newValue)
                {
                    entryWithError.IsReportingNavigationAvailable = true;
                }

                // The icon visibility is set after the navigation flag, and then the layout is
                // refreshed.
                entryWithError.NextImage.IsVisible = (bool)newValue;
                RereshControlConstraints(entryWithError);
            });

        /// <summary>
        /// Stored without a callback.
        /// </summary>
        public static readonly BindableProperty IsPasswordProperty = BindableProperty.Create(nameof(IsPassword),
            typeof(Boolean),
            typeof(BaseEntryWithErrorControl),
            false,
            BindingMode.OneWay);

        public static readonly BindableProperty IsPasswordIconVisibleProperty = BindableProperty.Create(nameof(IsPasswordIconVisible),
            typeof(Boolean),
            typeof(BaseEntryWithErrorControl),
            false,
            BindingMode.OneWay,
            null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                BaseEntryWithErrorControl entryWithError = (bindable as BaseEntryWithErrorControl);
                // Visibility is recomputed through MustButtonContainerVisible rather than taken
                // from newValue. The button container can therefore depend on more than this one
                // flag.
                entryWithError.Buttons.IsVisible = entryWithError.MustButtonContainerVisible();
                // The layout is refreshed after the container visibility changes.
                RereshControlConstraints(entryWithError);
            });

        /// <summary>
        /// IsEditable, IsLabel, TextColor and IsTextVisible only store their values, with defaults
        /// true, false, dark gray #333333 and true.
        /// </summary>
        public static readonly BindableProperty IsEditableProperty = BindableProperty.Create(nameof(IsEditable),
            typeof(Boolean),
            typeof(BaseEntryWithErrorControl),
            true,
            BindingMode.OneWay);

        public static readonly BindableProperty IsLabelProperty = BindableProperty.Create(nameof(IsLabel),
            typeof(Boolean),
            typeof(BaseEntryWithErrorControl),
            false,
            BindingMode.OneWay);

        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor),
            typeof(Color),
            typeof(BaseEntryWithErrorControl),
            Color.FromHex("#333333"),
            BindingMode.OneWay);

        public static readonly BindableProperty IsTextVisibleProperty = BindableProperty.Create(nameof(IsTextVisible),
            typeof(Boolean),
            typeof(BaseEntryWithErrorControl),
            true,
            BindingMode.OneWay);

        /// <summary>
        /// The entry text is two-way with an empty-string default, so typing updates the bound
        /// source.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text),
            typeof(String),
            typeof(BaseEntryWithErrorControl),
            string.Empty,
            BindingMode.TwoWay);

        /// <summary>
        /// Each change is copied into ErrorLabel.TextColor. The default is the same color as
        /// LineColorError.
        /// </summary>
        public static readonly BindableProperty TextErrorColorProperty = BindableProperty.Create(nameof(TextColor),
            typeof(Color),
            typeof(BaseEntryWithErrorControl),
            Color.FromHex("#d4470f"),
            BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                (bindable as BaseEntryWithErrorControl).ErrorLabel.TextColor = (Color)newValue;
            });

        /// <summary>
        /// CmdNext and CmdNextReporting are MvvmCross async commands with a null default. They are
        /// stored without callbacks, so each stays null until something binds or sets it.
        /// </summary>
        public static readonly BindableProperty CmdNextProperty = BindableProperty.Create(nameof(CmdNext),
            typeof(IMvxAsyncCommand),
            typeof(BaseEntryWithErrorControl),
            null,
            BindingMode.OneWay);

        public static readonly BindableProperty CmdNextReportingProperty = BindableProperty.Create(nameof(CmdNextReporting),
            typeof(IMvxAsyncCommand),
            typeof(BaseEntryWithErrorControl),
            null,
            BindingMode.OneWay);

        /// <summary>
        /// False by default, and each change is handed to OnDoValidationChanged.
        /// </summary>
        public static readonly BindableProperty DoValidationsProperty = BindableProperty.Create(nameof(DoValidations),
            typeof(Boolean),
            typeof(TimePickerView),
            false,
            BindingMode.OneWay,
            null,
            OnDoValidationChanged);

        /// <summary>
        /// Two-way, with an empty-string default and no callback.
        /// </summary>
        public static readonly BindableProperty BaseValueProperty = BindableProperty.Create(nameof(Text),
            typeof(String),
            typeof(BaseEntryWithErrorControl),
            String.Empty,
            BindingMode.TwoWay);

        /// <summary>
        /// Two-way, and each change is forwarded to EntryControl.NumberFlagDecimalKeyboard.
        /// </summary>
        public static readonly BindableProperty NumberFlagDecimalKeyboardProperty = BindableProperty.Create(nameof(NumberFlagDecimalKeyboard),
            typeof(Boolean),
            typeof(BaseEntryWithErrorControl),
            false,
            BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                (bindable as BaseEntryWithErrorControl).EntryControl.NumberFlagDecimalKeyboard = (Boolean)newValue;
            });

        /// <summary>
        /// Bindable property IsMandatory. A visible way to specify that an entry must be filled.
        /// </summary>
        public static readonly BindableProperty IsMandatoryProperty = BindableProperty.Create(nameof(IsMandatory),
            typeof(bool),
            typeof(BaseEntryWithErrorControl),
            false,
            BindingMode.OneWay,
            null,
            OnIsMandatoryPropertyChanged);

        #endregion
    }
}
