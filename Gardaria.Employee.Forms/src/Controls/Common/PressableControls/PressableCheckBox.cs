/*
 * Builds a horizontal row of a 20 by 20 SVG box and a word-wrapping label, both input-transparent
 * so touches reach the pressable control itself rather than its children. The box image is always
 * derived from the current Pressed value by UpdateBox, which runs from the constructor, from
 * changes to either image name and from every pressed-state change. Text, colour and font size go
 * straight to the label through their change callbacks. Taps are passed to the base first and only
 * then announced through CheckBoxClicked.
 */
using System;
using Gardaria.Employee.Forms.Enums;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Common.PressableControls
{
    /// <summary>
    /// A check box with its text: the box shows <see cref="SelectedImage"/> while pressed and
    /// <see cref="UnSelectedImage"/> otherwise (SVGs of the core resources). Each tap raises
    /// <see cref="CheckBoxClicked"/>.
    /// </summary>
    public class PressableCheckBox : BasePressable
    {
        /// <summary>
        /// Writes straight to the label; the constructor does not copy this default, so the label
        /// text stays unset until a value is assigned.
        /// </summary>
        public static readonly BindableProperty CheckBoxTextProperty = BindableProperty.Create(nameof(CheckBoxText),
                                                                                               typeof(string),
                                                                                               typeof(PressableCheckBox),
                                                                                               string.Empty,
                                                                                               propertyChanged: (bindable, oldValue, newValue) => ((PressableCheckBox)bindable)._label.Text = (string)newValue);

        /// <summary>
        /// Default #333333, which the constructor copies into the label because defaults raise no
        /// change callback.
        /// </summary>
        public static readonly BindableProperty CheckBoxTextColorProperty = BindableProperty.Create(nameof(CheckBoxTextColor),
                                                                                                    typeof(Color),
                                                                                                    typeof(PressableCheckBox),
                                                                                                    Color.FromHex("#333333"),
                                                                                                    propertyChanged: (bindable, oldValue, newValue) => ((PressableCheckBox)bindable)._label.TextColor = (Color)newValue);

        /// <summary>
        /// A double here, default 14, also copied into the label by the constructor.
        /// </summary>
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize),
                                                                                           typeof(double),
                                                                                           typeof(PressableCheckBox),
                                                                                           14d,
                                                                                           propertyChanged: (bindable, oldValue, newValue) => ((PressableCheckBox)bindable)._label.FontSize = (double)newValue);

        /// <summary>
        /// Changing either image name reruns UpdateBox, which picks by Pressed, so renaming the
        /// image not currently shown leaves the box looking the same until the state flips.
        /// </summary>
        public static readonly BindableProperty SelectedImageProperty = BindableProperty.Create(nameof(SelectedImage),
                                                                                                typeof(string),
                                                                                                typeof(PressableCheckBox),
                                                                                                "checkbox-checked.svg",
                                                                                                propertyChanged: (bindable, oldValue, newValue) => ((PressableCheckBox)bindable).UpdateBox());

        public static readonly BindableProperty UnSelectedImageProperty = BindableProperty.Create(nameof(UnSelectedImage),
                                                                                                  typeof(string),
                                                                                                  typeof(PressableCheckBox),
                                                                                                  "checkbox-unchecked.svg",
                                                                                                  propertyChanged: (bindable, oldValue, newValue) => ((PressableCheckBox)bindable).UpdateBox());

        private readonly SvgImage _box;
        private readonly Label _label;

        public PressableCheckBox()
        {
            // Taken from the core resource assembly; InputTransparent keeps the image from
            // catching the touch meant for the check box.
            _box = new SvgImage
            {
                SvgAssembly = ResourceAssembly.Core,
                WidthRequest = 20,
                HeightRequest = 20,
                VerticalOptions = LayoutOptions.Center,
                InputTransparent = true
            };
            _label = new Label
            {
                TextColor = CheckBoxTextColor,
                FontSize = FontSize,
                VerticalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.WordWrap,
                InputTransparent = true
            };

            var layout = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 10 };
            layout.Children.Add(_box);
            layout.Children.Add(_label);
            Content = layout;
            // Needed because the default image names raise no callback: without this call the box
            // would show nothing until an image name or the pressed state changed.
            UpdateBox();
        }

        /// <summary>
        /// Raised on every tap, after the box has been turned over.
        /// </summary>
        public event EventHandler CheckBoxClicked;

        public string CheckBoxText
        {
            get => (string)GetValue(CheckBoxTextProperty);
            set => SetValue(CheckBoxTextProperty, value);
        }

        public Color CheckBoxTextColor
        {
            get => (Color)GetValue(CheckBoxTextColorProperty);
            set => SetValue(CheckBoxTextColorProperty, value);
        }

        public double FontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }

        public string SelectedImage
        {
            get => (string)GetValue(SelectedImageProperty);
            set => SetValue(SelectedImageProperty, value);
        }

        public string UnSelectedImage
        {
            get => (string)GetValue(UnSelectedImageProperty);
            set => SetValue(UnSelectedImageProperty, value);
        }

        /// <summary>
        /// UpdateBox reads the Pressed property rather than the pressed argument, so the two are
        /// expected to agree once the base has run.
        /// </summary>
        protected override void OnPressedChanged(bool pressed)
        {
            base.OnPressedChanged(pressed);
            UpdateBox();
        }

        /// <summary>
        /// The event is raised only after base.OnTapped returns, so whatever the base changes on a
        /// tap is already in place for handlers; with no subscribers the null-conditional call does
        /// nothing.
        /// </summary>
        protected override void OnTapped()
        {
            base.OnTapped();
            CheckBoxClicked?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// For example, with the default names and Pressed true the box gets checkbox-checked.svg,
        /// with Pressed false checkbox-unchecked.svg.
        /// </summary>
        private void UpdateBox()
        {
            _box.SvgName = Pressed ? SelectedImage : UnSelectedImage;
        }
    }
}
