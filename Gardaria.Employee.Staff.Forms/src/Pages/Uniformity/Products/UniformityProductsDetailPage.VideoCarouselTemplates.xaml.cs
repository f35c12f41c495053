/*
 * Builds, in code, the item templates for the product detail page: a video player bound to each
 * item's video source, a tappable product image and a small washing-instruction icon wrapped in a
 * cell. Both image templates bind each item's ByteArray through a converter looked up by key,
 * first in the page's resources and then in the application's. Tapping a product image runs a
 * preview command read from the images carousel's binding context.
 */
namespace Gardaria.Employee.Staff.Forms.Pages.Uniformity.Products
{
    using ffimageloadingsvg = FFImageLoading.Svg.Forms;

    using System.CodeDom.Compiler;
    using FFImageLoading.Forms;
    using Gardaria.Employee.Staff.Forms.Controls.Buttons;
    using Gardaria.Employee.Forms.Controls.Common;
    using Gardaria.Employee.Forms.Enums;
    using Gardaria.Employee.Staff.Forms.Pages.Base;
    using Gardaria.Employee.MVVM;
    using Gardaria.Employee.Staff.Forms.Styles;
    using Xamarin.Forms;
    using Gardaria.Employee.Forms.Controls.Media;
    using CarouselView = Xamarin.Forms.CarouselView;
    using FFImageLoading.Svg.Forms;

    public partial class UniformityProductsDetailPage : BaseStaffPage
    {
        /// <summary>
        /// The same key is used in both scopes, so a page-level entry shadows an application-level
        /// one.
        /// </summary>
        private const string ByteArrayToImageSourceConverterKey = "ByteArrayToImageSourceConverter";

        /// <summary>
        /// A page entry that is not an IValueConverter yields null without consulting the
        /// application resources, and with no converter the bindings pass ByteArray through
        /// unconverted.
        /// </summary>
        private IValueConverter GetByteArrayToImageSourceConverter()
        {
            if (Resources != null && Resources.TryGetValue(ByteArrayToImageSourceConverterKey, out var pageConverter))
            {
                return pageConverter as IValueConverter;
            }

            if (Application.Current?.Resources != null
                && Application.Current.Resources.TryGetValue(ByteArrayToImageSourceConverterKey, out var appConverter))
            {
                return appConverter as IValueConverter;
            }

            return null;
        }

        private DataTemplate CreateVideoItemTemplate()
        {
            // The factory runs each time an item view is created, so every item gets its own
            // player instance.
            return new DataTemplate(() =>
            {
                var player = new VideoPlayer
                {
                    StyleId = "player"
                };

                player.SetBinding(VideoPlayer.SourceProperty, "UriVideoSource");
                player.SetValue(VideoPlayer.AspectProperty, VideoAspect.AspectFill);
                player.HorizontalOptions = LayoutOptions.FillAndExpand;
                player.VerticalOptions = LayoutOptions.FillAndExpand;

                return player;
            });
        }

        private DataTemplate CreateProductImageItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var imageTap = new TapGestureRecognizer();
                var image = new SvgCachedImage();
                var layout = new StackLayout
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(0),
                    Margin = new Thickness(0),
                    Spacing = 0
                };

                // Inside the template the binding context is the image item, so the command is
                // read from the carousel's BindingContext through an explicit source, and "."
                // passes the tapped item as the parameter.
                imageTap.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.CmdProductImagePreview", source: CarouselViewProductsImages));
                imageTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                // The recognizer sits on the layout, so a tap anywhere in the stack triggers the
                // preview.
                layout.GestureRecognizers.Add(imageTap);

                image.Aspect = Aspect.AspectFill;
                image.VerticalOptions = LayoutOptions.FillAndExpand;
                image.HorizontalOptions = LayoutOptions.FillAndExpand;
                // The converter is looked up when each item view is built, not when the template
                // is created.
                image.SetBinding(CachedImage.SourceProperty,
                    new Binding("ByteArray", converter: GetByteArrayToImageSourceConverter()));
                layout.Children.Add(image);

                return layout;
            });
        }

        private DataTemplate CreateWashingInstructionItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var image = new SvgCachedImage
                {
                    HeightRequest = 20d,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center
                };

                image.SetBinding(CachedImage.SourceProperty,
                    new Binding("ByteArray", converter: GetByteArrayToImageSourceConverter()));

                // Unlike the other two templates, which return bare views, this one returns a
                // ViewCell, so it suits a cell-based list host.
                return new ViewCell
                {
                    View = image
                };
            });
        }
    }
}
