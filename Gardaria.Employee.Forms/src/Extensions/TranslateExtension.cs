using System;
using System.Globalization;
using System.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Extensions
{
    /// <summary>
    /// {ext:Translate Key} in XAML: the text of Key in <see cref="ResourceManager"/>, for the
    /// current UI culture, else the invariant one; the key itself when neither defines it. Each
    /// area derives one that names its own resources.
    /// </summary>
    [ContentProperty(nameof(Text))]
    public class TranslateExtension : IMarkupExtension<string>
    {
        /// <summary>
        /// The resource key.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// The resources the key is looked up in; the app's main resources unless overridden.
        /// </summary>
        protected virtual ResourceManager ResourceManager => Resources.AppResources.ResourceManager;

        public string ProvideValue(IServiceProvider serviceProvider)
        {
            if (string.IsNullOrEmpty(Text))
            {
                return string.Empty;
            }

            var translation = ResourceManager.GetString(Text, CultureInfo.CurrentUICulture);
            if (string.IsNullOrEmpty(translation))
            {
                translation = ResourceManager.GetString(Text, CultureInfo.InvariantCulture);
            }

            return translation ?? Text;
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }
}
