using FFImageLoading.Svg.Forms;
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Forms.Helpers;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls
{
    /// <summary>
    /// Shows an SVG embedded in one of the resource assemblies: <see cref="SvgName"/> is the file
    /// name ("warning.svg") and <see cref="SvgAssembly"/> the assembly holding it (Core unless
    /// set). The image is reloaded whenever either changes. The drawing keeps its proportions
    /// (<see cref="Aspect"/>) inside the view less its Padding, over the view's background.
    /// </summary>
    public class SvgImage : ContentView
    {
        public static readonly BindableProperty SvgNameProperty = BindableProperty.Create(nameof(SvgName),
                                                                                          typeof(string),
                                                                                          typeof(SvgImage),
                                                                                          null,
                                                                                          propertyChanged: OnSvgChanged);

        public static readonly BindableProperty SvgAssemblyProperty = BindableProperty.Create(nameof(SvgAssembly),
                                                                                              typeof(ResourceAssembly),
                                                                                              typeof(SvgImage),
                                                                                              ResourceAssembly.Core,
                                                                                              propertyChanged: OnSvgChanged);

        public static readonly BindableProperty AspectProperty = BindableProperty.Create(nameof(Aspect),
                                                                                         typeof(Aspect),
                                                                                         typeof(SvgImage),
                                                                                         Aspect.AspectFit,
                                                                                         propertyChanged: (bindable, oldValue, newValue) => ((SvgImage)bindable)._image.Aspect = (Aspect)newValue);

        private readonly SvgCachedImage _image;

        public SvgImage()
        {
            _image = new SvgCachedImage
            {
                Aspect = Aspect,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                InputTransparent = true
            };
            Padding = 0;
            Content = _image;
        }

        public string SvgName
        {
            get => (string)GetValue(SvgNameProperty);
            set => SetValue(SvgNameProperty, value);
        }

        public ResourceAssembly SvgAssembly
        {
            get => (ResourceAssembly)GetValue(SvgAssemblyProperty);
            set => SetValue(SvgAssemblyProperty, value);
        }

        public Aspect Aspect
        {
            get => (Aspect)GetValue(AspectProperty);
            set => SetValue(AspectProperty, value);
        }

        /// <summary>
        /// The image source of the SVG shown; null when the file is not embedded.
        /// </summary>
        public ImageSource Source => _image.Source;

        private static void OnSvgChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var image = (SvgImage)bindable;
            image._image.Source = EmbeddedImages.GetImageSource(image.SvgAssembly, image.SvgName);
        }
    }
}
