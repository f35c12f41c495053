/*
 * Shows a single image that fills the control and swaps between two SVG names as the pressed state
 * changes. Both image properties and the pressed hook funnel into UpdateImage, which picks the
 * name for the current state and resolves it against three embedded-resource assemblies in turn.
 */
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Forms.Helpers;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Common.PressableControls
{
    /// <summary>
    /// A pressable image (e.g. an answer button of a report dialog): it shows
    /// <see cref="EnabledImage"/> while pressed and <see cref="DisabledImage"/> otherwise. The SVGs
    /// are looked up among the core images, then the crew ones, then the staff ones.
    /// </summary>
    public class PressableImage : BasePressable
    {
        /// <summary>
        /// Both names default to null and the constructor does not call UpdateImage, so nothing is
        /// shown until a name is set or the pressed state changes.
        /// </summary>
        public static readonly BindableProperty EnabledImageProperty = BindableProperty.Create(nameof(EnabledImage),
                                                                                               typeof(string),
                                                                                               typeof(PressableImage),
                                                                                               null,
                                                                                               propertyChanged: (bindable, oldValue, newValue) => ((PressableImage)bindable).UpdateImage());

        public static readonly BindableProperty DisabledImageProperty = BindableProperty.Create(nameof(DisabledImage),
                                                                                                typeof(string),
                                                                                                typeof(PressableImage),
                                                                                                null,
                                                                                                propertyChanged: (bindable, oldValue, newValue) => ((PressableImage)bindable).UpdateImage());

        private readonly Image _image;

        public PressableImage()
        {
            // Aspect fit inside a fill-and-expand image keeps the whole picture visible at any
            // control size; InputTransparent leaves touches to the pressable control.
            _image = new Image
            {
                Aspect = Aspect.AspectFit,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                InputTransparent = true
            };
            Content = _image;
        }

        /// <summary>
        /// The SVG shown while pressed.
        /// </summary>
        public string EnabledImage
        {
            get => (string)GetValue(EnabledImageProperty);
            set => SetValue(EnabledImageProperty, value);
        }

        /// <summary>
        /// The SVG shown while not pressed.
        /// </summary>
        public string DisabledImage
        {
            get => (string)GetValue(DisabledImageProperty);
            set => SetValue(DisabledImageProperty, value);
        }

        protected override void OnPressedChanged(bool pressed)
        {
            base.OnPressedChanged(pressed);
            UpdateImage();
        }

        /// <summary>
        /// Each lookup runs only when the one before it gave null, in the order Core, Notify,
        /// Staff, so a name present in several assemblies always resolves to the first. If all
        /// three give null the Source becomes null and the image goes blank.
        /// </summary>
        private void UpdateImage()
        {
            var file = Pressed ? EnabledImage : DisabledImage;
            _image.Source = EmbeddedImages.GetImageSource(ResourceAssembly.Core, file)
                            ?? EmbeddedImages.GetImageSource(ResourceAssembly.Notify, file)
                            ?? EmbeddedImages.GetImageSource(ResourceAssembly.Staff, file);
        }
    }
}
