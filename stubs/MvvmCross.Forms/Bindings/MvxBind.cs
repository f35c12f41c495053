// Stand-in for MvvmCross.Forms: the {mvx:MvxBind Path} markup extension of the XAML.
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MvvmCross.Forms.Bindings
{
    /// <summary>
    /// Binds the target property to <see cref="Path"/> on the element's view model (its inherited
    /// BindingContext); {mvx:MvxBind Name} and {mvx:MvxBind Path=Name} are the same.
    /// </summary>
    [ContentProperty(nameof(Path))]
    public class MvxBind : IMarkupExtension<BindingBase>
    {
        public string Path { get; set; }

        public BindingBase ProvideValue(IServiceProvider serviceProvider)
        {
            return new Xamarin.Forms.Binding(Path);
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }
}
