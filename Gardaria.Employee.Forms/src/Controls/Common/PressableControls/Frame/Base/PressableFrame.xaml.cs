/*
 * Frames arbitrary child content as a two-state button whose look is driven by string hex colors
 * and sized through bindable properties forwarded to ButtonView. A tap flips Pressed, unless the
 * frame is already pressed and Unselectable, and then executes Command with CommandParameter. A
 * change of Pressed runs the static callback, which hands off to the virtual
 * OnPressedChangedAction. That method repaints ButtonView with the "Enabled" colors when pressed
 * and the "Disabled" colors when not. Disabling the view through IsEnabled only dims it to half
 * opacity.
 */
using System;
using System.Windows.Input;
using Gardaria.Employee.Services.IModels.Pressables;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Controls.Common.PressableControls.Frame.Base
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PressableFrame : ContentView, IPressable
    {
        /// <summary>
        /// Hex strings used as the color properties' defaults and as fallbacks in
        /// OnPressedChangedAction when a property is null; the "Enabled" pair is shown while
        /// Pressed is true and the "Disabled" pair while it is false.
        /// </summary>
        public static string EnabledBackgroundColorDefault = "#666666";
        public static string DisabledBackgroundColorDefault = "#f4f4f4";
        public static string EnabledTextColorDefault = "#ffffff";
        public static string DisabledTextColorDefault = "#666666";

        public static string EnabledBorderColorDefault = "#666666";
        public static string DisabledBorderColorDefault = "#f4f4f4";

        /// <summary>
        /// Whatever view is bound here is placed into ChildContainer by OnChildContentChanged,
        /// replacing any previous content.
        /// </summary>
        public static readonly BindableProperty ChildContentProperty =
             BindableProperty.Create(propertyName: "ChildContent",
                                     returnType: typeof(View),
                                     declaringType: typeof(PressableFrame),
                                     defaultValue: default(View),
                                     defaultBindingMode: BindingMode.OneWay,
                                     propertyChanged: OnChildContentChanged);

        public View ChildContent
        {
            get { return (View)GetValue(ChildContentProperty); }
            set { SetValue(ChildContentProperty, value); }
        }

        /// <summary>
        /// Has no change callback, so setting it while pressed does not repaint; the new color
        /// appears the next time Pressed becomes true.
        /// </summary>
        public static readonly BindableProperty EnabledBackgroundColorProperty =
            BindableProperty.Create(propertyName: nameof(EnabledBackgroundColor),
            returnType: typeof(string),
            declaringType: typeof(string),
            defaultValue: EnabledBackgroundColorDefault,
            defaultBindingMode: BindingMode.OneWay);

        public string EnabledBackgroundColor
        {
            get { return (string)GetValue(EnabledBackgroundColorProperty); }
            set { SetValue(EnabledBackgroundColorProperty, value); }
        }

        /// <summary>
        /// Unlike the enabled color, this repaints at once through its callback, but only while the
        /// frame is not pressed.
        /// </summary>
        public static readonly BindableProperty DisabledBackgroundColorProperty =
            BindableProperty.Create(propertyName: nameof(DisabledBackgroundColor),
            returnType: typeof(string),
            declaringType: typeof(string),
            defaultValue: DisabledBackgroundColorDefault,
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: OnDisabledBackgroundColorColorChanged);

        public static readonly BindableProperty ValueProperty =
           BindableProperty.Create(propertyName: "Value",
                                   returnType: typeof(string),
                                   declaringType: typeof(PressableFrame),
                                   defaultValue: default(string),
                                   defaultBindingMode: BindingMode.OneWay);

        public string Value
        {
            get { return (string)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Executed on every tap, whether or not the tap changes Pressed, always with the current
        /// CommandParameter.
        /// </summary>
        public static readonly BindableProperty CommandProperty =
           BindableProperty.Create(propertyName: "Command",
                                   returnType: typeof(ICommand),
                                   declaringType: typeof(PressableFrame),
                                   defaultValue: default(ICommand),
                                   defaultBindingMode: BindingMode.OneWay);

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public static readonly BindableProperty CommandParameterProperty =
          BindableProperty.Create(propertyName: "CommandParameter",
                                  returnType: typeof(object),
                                  declaringType: typeof(PressableFrame),
                                  defaultValue: default(object),
                                  defaultBindingMode: BindingMode.OneWay);

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        public static readonly BindableProperty EnabledTextColorProperty =
            BindableProperty.Create(propertyName: nameof(EnabledTextColor),
            returnType: typeof(string),
            declaringType: typeof(string),
            defaultValue: EnabledTextColorDefault,
            defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Copied onto ButtonView.Padding by OnContentPadingPropertyChanged.
        /// </summary>
        public static readonly BindableProperty ContentPadingProperty =
            BindableProperty.Create(propertyName: nameof(ContentPadding),
            returnType: typeof(Thickness),
            declaringType: typeof(PressableFrame),
            defaultValue: default(Thickness),
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: OnContentPadingPropertyChanged);
        public Thickness ContentPadding
        {
            get { return (Thickness)GetValue(ContentPadingProperty); }
            set { SetValue(ContentPadingProperty, value); }
        }

        public string DisabledBackgroundColor
        {
            get { return (string)GetValue(DisabledBackgroundColorProperty); }
            set { SetValue(DisabledBackgroundColorProperty, value); }
        }

        public string EnabledTextColor
        {
            get { return (string)GetValue(EnabledTextColorProperty); }
            set { SetValue(EnabledTextColorProperty, value); }
        }

        public static readonly BindableProperty DisabledTextColorProperty =
            BindableProperty.Create(propertyName: nameof(DisabledTextColor),
            returnType: typeof(string),
            declaringType: typeof(string),
            defaultValue: DisabledTextColorDefault,
            defaultBindingMode: BindingMode.OneWay);

        public string DisabledTextColor
        {
            get { return (string)GetValue(DisabledTextColorProperty); }
            set { SetValue(DisabledTextColorProperty, value); }
        }

        /// <summary>
        /// Like EnabledBackgroundColor, this has no callback and is read only when Pressed changes
        /// to true.
        /// </summary>
        public static readonly BindableProperty EnabledBorderColorProperty =
            BindableProperty.Create(propertyName: nameof(EnabledBorderColor),
            returnType: typeof(string),
            declaringType: typeof(string),
            defaultValue: EnabledBorderColorDefault,
            defaultBindingMode: BindingMode.OneWay);

        public string EnabledBorderColor
        {
            get { return (string)GetValue(EnabledBorderColorProperty); }
            set { SetValue(EnabledBorderColorProperty, value); }
        }

        /// <summary>
        /// Repaints the border at once through OnDisabledBorderColorChanged, but only while the
        /// frame is not pressed.
        /// </summary>
        public static readonly BindableProperty DisabledBorderColorProperty =
            BindableProperty.Create(propertyName: nameof(DisabledBorderColor),
            returnType: typeof(string),
            declaringType: typeof(string),
            defaultValue: DisabledBorderColorDefault,
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: OnDisabledBorderColorChanged);

        public string DisabledBorderColor
        {
            get { return (string)GetValue(DisabledBorderColorProperty); }
            set { SetValue(DisabledBorderColorProperty, value); }
        }

        /// <summary>
        /// Forwarded to ButtonView.WidthRequest only when the value changes, so until it is set
        /// ButtonView keeps its own width request.
        /// </summary>
        public static readonly BindableProperty ButtonWidthProperty =
            BindableProperty.Create(propertyName: "ButtonWidth",
                                    returnType: typeof(int),
                                    declaringType: typeof(PressableFrame),
                                    defaultValue: default(int),
                                    defaultBindingMode: BindingMode.OneWay,
                                    propertyChanged: OnButtonWidthChanged);

        public int ButtonWidth
        {
            get { return (int)GetValue(ButtonWidthProperty); }
            set { SetValue(ButtonWidthProperty, value); }
        }

        public static readonly BindableProperty ButtonHeightProperty =
            BindableProperty.Create(propertyName: "ButtonHeight",
                                    returnType: typeof(int),
                                    declaringType: typeof(PressableFrame),
                                    defaultValue: default(int),
                                    defaultBindingMode: BindingMode.OneWay,
                                    propertyChanged: OnButtonHeightChanged);

        public int ButtonHeight
        {
            get { return (int)GetValue(ButtonHeightProperty); }
            set { SetValue(ButtonHeightProperty, value); }
        }

        /// <summary>
        /// Toggle state flipped by Tapped or set through a binding; each change repaints ButtonView
        /// through OnPressedChanged.
        /// </summary>
        public static readonly BindableProperty PressedProperty =
            BindableProperty.Create(propertyName: "Pressed",
                                    returnType: typeof(bool),
                                    declaringType: typeof(PressableFrame),
                                    defaultValue: false,
                                    defaultBindingMode: BindingMode.OneWay,
                                    propertyChanged: OnPressedChanged);

        public bool Pressed
        {
            get { return (bool)GetValue(PressedProperty); }
            set { SetValue(PressedProperty, value); }
        }

        /// <summary>
        /// When true, a pressed frame stays pressed on later taps; those taps still execute
        /// Command.
        /// </summary>
        public static readonly BindableProperty UnselectableProperty =
            BindableProperty.Create(propertyName: "Unselectable",
                                    returnType: typeof(bool),
                                    declaringType: typeof(PressableFrame),
                                    defaultValue: false,
                                    defaultBindingMode: BindingMode.OneWay);

        public bool Unselectable
        {
            get { return (bool)GetValue(UnselectableProperty); }
            set { SetValue(UnselectableProperty, value); }
        }
        public static readonly BindableProperty BorderWidthProperty =
            BindableProperty.Create(propertyName: "BorderWidth",
                                    returnType: typeof(int),
                                    declaringType: typeof(PressableFrame),
                                    defaultValue: default(int),
                                    defaultBindingMode: BindingMode.OneWay,
                                    propertyChanged: OnBorderWidthChanged);

        public int BorderWidth
        {
            get { return (int)GetValue(BorderWidthProperty); }
            set { SetValue(BorderWidthProperty, value); }
        }

        /// <summary>
        /// Forwarded to ButtonView.CornerRadius on change.
        /// </summary>
        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create(propertyName: "CornerRadius",
                                    returnType: typeof(int),
                                    declaringType: typeof(PressableFrame),
                                    defaultValue: default(int),
                                    defaultBindingMode: BindingMode.OneWay,
                                    propertyChanged: OnCornerRadiusChanged);

        public int CornerRadius
        {
            get { return (int)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        /// <summary>
        /// Paints the unpressed colors here because Pressed starts at its default false, which
        /// raises no change callback, so OnPressedChangedAction has not run yet.
        /// </summary>
        public PressableFrame()
        {
            InitializeComponent();
            ButtonView.BackgroundColor = Color.FromHex(DisabledBackgroundColor);
            ButtonView.BorderColor = Color.FromHex(DisabledBorderColor);
        }

        /// <summary>
        /// The base call runs first so normal notification is kept; only IsEnabled adds work,
        /// setting opacity to 1 when enabled and 0.5 when disabled.
        /// </summary>
        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(IsEnabled))
            {
                ButtonView.Opacity = IsEnabled ? 1 : 0.5;
            }
        }

        /// <summary>
        /// Writes the new color only while unpressed, since the pressed look uses
        /// EnabledBackgroundColor; a color set while pressed is shown on the next unpress by
        /// OnPressedChangedAction. A null value leaves the current color.
        /// </summary>
        private static void OnDisabledBackgroundColorColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var pressable = bindable as PressableFrame;
            if (!pressable.Pressed && newValue != null)
            {
                pressable.ButtonView.BackgroundColor = Color.FromHex(newValue.ToString());
            }
        }

        /// <summary>
        /// The cast to View accepts null, which clears the container.
        /// </summary>
        private static void OnChildContentChanged(BindableObject bindable, object oldValue, object newValue)
        {
            PressableFrame buttonView = (PressableFrame)bindable;
            buttonView.ChildContainer.Content = (View)newValue;
        }

        /// <summary>
        /// Unboxes as int because the property is declared with returnType int.
        /// </summary>
        private static void OnButtonWidthChanged(BindableObject bindable, object oldValue, object newValue)
        {
            PressableFrame buttonView = (PressableFrame)bindable;
            buttonView.ButtonView.WidthRequest = (int)newValue;
        }

        /// <summary>
        /// Same as the width handler, for ButtonView.HeightRequest.
        /// </summary>
        private static void OnButtonHeightChanged(BindableObject bindable, object oldValue, object newValue)
        {
            PressableFrame buttonView = (PressableFrame)bindable;
            buttonView.ButtonView.HeightRequest = (int)newValue;
        }

        /// <summary>
        /// Dispatches to the virtual instance method, so a subclass can override how pressed and
        /// unpressed states are drawn.
        /// </summary>
        private static void OnPressedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            PressableFrame buttonView = (PressableFrame)bindable;
            buttonView.OnPressedChangedAction(buttonView, oldValue, newValue);
        }

        private static void OnBorderWidthChanged(BindableObject bindable, object oldValue, object newValue)
        {
        }

        /// <summary>
        /// Converts the int property onto ButtonView.CornerRadius.
        /// </summary>
        private static void OnCornerRadiusChanged(BindableObject bindable, object oldValue, object newValue)
        {
            PressableFrame buttonView = (PressableFrame)bindable;
            buttonView.ButtonView.CornerRadius = (int)newValue;
        }

        /// <summary>
        /// The new value is turned into a string and parsed by Convert.ToBoolean, so a boxed true
        /// gives "True" and selects the enabled colors. Each color falls back to its static default
        /// when null. For example, pressing with EnabledBackgroundColor null paints
        /// EnabledBackgroundColorDefault, while a non-null EnabledBorderColor is still used for the
        /// border.
        /// </summary>
        public virtual void OnPressedChangedAction(BindableObject bindable, object oldValue, object newValue)
        {
            PressableFrame buttonView = (PressableFrame)bindable;

            if (Convert.ToBoolean(newValue.ToString()))
            {
                buttonView.ButtonView.BackgroundColor = Color.FromHex(buttonView.EnabledBackgroundColor == null ? EnabledBackgroundColorDefault : buttonView.EnabledBackgroundColor);
                buttonView.ButtonView.BorderColor = Color.FromHex(buttonView.EnabledBorderColor == null ? EnabledBorderColorDefault : buttonView.EnabledBorderColor);
            }
            else
            {
                buttonView.ButtonView.BackgroundColor = Color.FromHex(buttonView.DisabledBackgroundColor == null ? DisabledBackgroundColorDefault : buttonView.DisabledBackgroundColor);
                buttonView.ButtonView.BorderColor = Color.FromHex(buttonView.DisabledBorderColor == null ? DisabledBorderColorDefault : buttonView.DisabledBorderColor);
            }
        }

        /// <summary>
        /// Mirrors the disabled background handler: it repaints only while unpressed, and a null
        /// value keeps the current border.
        /// </summary>
        private static void OnDisabledBorderColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            PressableFrame pressable = bindable as PressableFrame;

            if (!pressable.Pressed && newValue != null)
            {
                pressable.ButtonView.BorderColor = Color.FromHex(newValue.ToString());
            }
        }

        /// <summary>
        /// A null value returns early; otherwise the Thickness is copied onto ButtonView.Padding.
        /// </summary>
        private static void OnContentPadingPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue == null)
            {
                return;
            }
            PressableFrame pressable = bindable as PressableFrame;
            pressable.ButtonView.Padding = (Thickness)newValue;
        }

        /// <summary>
        /// Event handler for a tap, with three cases: unpressed becomes pressed; pressed becomes
        /// unpressed when Unselectable is false; pressed and Unselectable stays pressed. Command
        /// runs in all three.
        /// </summary>
        private void Tapped(object sender, EventArgs e)
        {
            if (Pressed && Unselectable)
            {
                Command?.Execute(CommandParameter);
                return;
            }

            // Pressed is toggled before Command runs, so the repaint has already happened and the
            // command sees the new state.
            Pressed = !Pressed;
            Command?.Execute(CommandParameter);
        }
    }
}
