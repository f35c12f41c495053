using FFImageLoading.Svg.Forms;
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Forms.Helpers;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls
{
    /// <summary>
    /// Shows an SVG embedded in one of the resource assemblies: <see cref="SvgName"/> is the file
    /// name ("warning.svg") and <see cref="SvgAssembly"/> the assembly holding it (Core unless
    /// set). The image is reloaded whenever either changes.
    /// </summary>
    public class SvgImage : SvgCachedImage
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

        private static void OnSvgChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var image = (SvgImage)bindable;
            image.Source = EmbeddedImages.GetImageSource(image.SvgAssembly, image.SvgName);
        }
    }
}
