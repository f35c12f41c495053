/*
 * Wraps an SvgImage in a tappable ContentView and passes its properties on to it. ImageFile and
 * SvgAssembly go straight to the inner image's SvgName and SvgAssembly. ImageType and both
 * alignments all go through UpdateAspect, which works out the inner image's Aspect and layout
 * options from the three together. The inner image ignores input, so a tap lands on this view's
 * own gesture recognizer, which runs Command only when CanExecute allows it. UpdateAspect also
 * runs once in the constructor, because property defaults never raise propertyChanged.
 */
using System.Windows.Input;
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Forms.Enums.SvgImage;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls
{
    /// <summary>
    /// An embedded SVG (<see cref="ImageFile"/> in <see cref="SvgAssembly"/>) that runs
    /// <see cref="Command"/> with <see cref="CommandParameter"/> when tapped, if the command can
    /// run. A Background image fills the button; a Foreground one keeps its proportions inside it,
    /// placed by <see cref="HorizontalAlignment"/> and <see cref="VerticalAlignment"/>.
    /// <see cref="SelectableItemBackgroundBorderless"/> tells the platform whether the touch ripple
    /// may spread beyond the button.
    /// </summary>
    public class SvgImageButton : ContentView
    {
        /// <summary>
        /// Passed on at each change; SvgImage reloads its source whenever SvgName changes, so
        /// setting a new file name here swaps the drawing shown.
        /// </summary>
        public static readonly BindableProperty ImageFileProperty = BindableProperty.Create(nameof(ImageFile),
                                                                                            typeof(string),
                                                                                            typeof(SvgImageButton),
                                                                                            null,
                                                                                            propertyChanged: (bindable, oldValue, newValue) => ((SvgImageButton)bindable)._image.SvgName = (string)newValue);

        /// <summary>
        /// The default matches SvgImage's own default of Core, so the inner image starts in step
        /// without the constructor having to copy it across.
        /// </summary>
        public static readonly BindableProperty SvgAssemblyProperty = BindableProperty.Create(nameof(SvgAssembly),
                                                                                              typeof(ResourceAssembly),
                                                                                              typeof(SvgImageButton),
                                                                                              ResourceAssembly.Core,
                                                                                              propertyChanged: (bindable, oldValue, newValue) => ((SvgImageButton)bindable)._image.SvgAssembly = (ResourceAssembly)newValue);

        /// <summary>
        /// ImageType and the two alignments share UpdateAspect because the layout depends on all
        /// three. Changing any one recomputes Aspect and both layout options from the current
        /// values of all of them.
        /// </summary>
        public static readonly BindableProperty ImageTypeProperty = BindableProperty.Create(nameof(ImageType),
                                                                                            typeof(SvgImageType),
                                                                                            typeof(SvgImageButton),
                                                                                            SvgImageType.Foreground,
                                                                                            propertyChanged: (bindable, oldValue, newValue) => ((SvgImageButton)bindable).UpdateAspect());

        public static readonly BindableProperty HorizontalAlignmentProperty = BindableProperty.Create(nameof(HorizontalAlignment),
                                                                                                      typeof(SvgImageHorizontalAlignment),
                                                                                                      typeof(SvgImageButton),
                                                                                                      SvgImageHorizontalAlignment.Center,
                                                                                                      propertyChanged: (bindable, oldValue, newValue) => ((SvgImageButton)bindable).UpdateAspect());

        public static readonly BindableProperty VerticalAlignmentProperty = BindableProperty.Create(nameof(VerticalAlignment),
                                                                                                    typeof(SvgImageVerticalAlignment),
                                                                                                    typeof(SvgImageButton),
                                                                                                    SvgImageVerticalAlignment.Center,
                                                                                                    propertyChanged: (bindable, oldValue, newValue) => ((SvgImageButton)bindable).UpdateAspect());

        public static readonly BindableProperty SelectableItemBackgroundBorderlessProperty = BindableProperty.Create(nameof(SelectableItemBackgroundBorderless),
                                                                                                                     typeof(bool),
                                                                                                                     typeof(SvgImageButton),
                                                                                                                     true);

        /// <summary>
        /// No default value is given, so Command starts null and the tap handler does nothing until
        /// one is bound.
        /// </summary>
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command),
                                                                                          typeof(ICommand),
                                                                                          typeof(SvgImageButton));

        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter),
                                                                                                   typeof(object),
                                                                                                   typeof(SvgImageButton));

        private readonly SvgImage _image;

        public SvgImageButton()
        {
            // InputTransparent keeps the image from taking the touch, so the TapGestureRecognizer
            // on this view receives it instead.
            _image = new SvgImage
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                InputTransparent = true
            };
            Content = _image;
            // Needed because defaults do not raise propertyChanged. With the defaults (Foreground,
            // Center, Center) it sets AspectFit and FillAndExpand on both axes, replacing what the
            // initializer set.
            UpdateAspect();

            // The recognizer belongs to this view, so a tap anywhere in its bounds reaches the
            // handler, including empty space beside a foreground image aligned to one side.
            var tap = new TapGestureRecognizer();
            tap.Tapped += (sender, e) =>
            {
                // CanExecute is asked with the same parameter that Execute then gets. When Command
                // is null or CanExecute returns false, the tap is ignored without any feedback.
                if (Command != null && Command.CanExecute(CommandParameter))
                {
                    Command.Execute(CommandParameter);
                }
            };
            GestureRecognizers.Add(tap);
        }

        public string ImageFile
        {
            get => (string)GetValue(ImageFileProperty);
            set => SetValue(ImageFileProperty, value);
        }

        public ResourceAssembly SvgAssembly
        {
            get => (ResourceAssembly)GetValue(SvgAssemblyProperty);
            set => SetValue(SvgAssemblyProperty, value);
        }

        public SvgImageType ImageType
        {
            get => (SvgImageType)GetValue(ImageTypeProperty);
            set => SetValue(ImageTypeProperty, value);
        }

        public SvgImageHorizontalAlignment HorizontalAlignment
        {
            get => (SvgImageHorizontalAlignment)GetValue(HorizontalAlignmentProperty);
            set => SetValue(HorizontalAlignmentProperty, value);
        }

        public SvgImageVerticalAlignment VerticalAlignment
        {
            get => (SvgImageVerticalAlignment)GetValue(VerticalAlignmentProperty);
            set => SetValue(VerticalAlignmentProperty, value);
        }

        public bool SelectableItemBackgroundBorderless
        {
            get => (bool)GetValue(SelectableItemBackgroundBorderlessProperty);
            set => SetValue(SelectableItemBackgroundBorderlessProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        /// <summary>
        /// The image shown by the button.
        /// </summary>
        public SvgImage Image => _image;

        private void UpdateAspect()
        {
            // Only Background is treated specially; any other SvgImageType value takes the
            // foreground path.
            var background = ImageType == SvgImageType.Background;
            // AspectFill scales the drawing to cover the whole button and crops whatever
            // overflows. AspectFit scales it to fit entirely, leaving empty bands along one axis.
            _image.Aspect = background ? Aspect.AspectFill : Aspect.AspectFit;

            // A foreground image keeps its own size and sits where the alignments say; a
            // background one fills the button.
            _image.HorizontalOptions = background
                ? LayoutOptions.FillAndExpand
                : HorizontalAlignment == SvgImageHorizontalAlignment.Left ? LayoutOptions.StartAndExpand
                : HorizontalAlignment == SvgImageHorizontalAlignment.Right ? LayoutOptions.EndAndExpand
                : LayoutOptions.FillAndExpand;
            // Example: Foreground with Top vertically and Center horizontally gives
            // VerticalOptions StartAndExpand and HorizontalOptions FillAndExpand. A centred axis
            // fills the button, and AspectFit then centres the drawing inside that space.
            _image.VerticalOptions = background
                ? LayoutOptions.FillAndExpand
                : VerticalAlignment == SvgImageVerticalAlignment.Top ? LayoutOptions.StartAndExpand
                : VerticalAlignment == SvgImageVerticalAlignment.Bottom ? LayoutOptions.EndAndExpand
                : LayoutOptions.FillAndExpand;
        }
    }
}
