using Gardaria.Employee.Forms.Extensions;
using Gardaria.Employee.Staff.Resources;
using System;
using System.Globalization;
using System.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Extensions
{
    /// <summary>
    /// Lookups go to AppResources.ResourceManager rather than the base extension's own resource
    /// manager. A Converter, when given, is applied to the translated text
    /// ({resx:StaffTranslate Key, Converter={StaticResource StringCaseConverter}}).
    /// </summary>
    public class StaffTranslateExtension : TranslateExtension, IMarkupExtension<string>
    {
        protected override ResourceManager ResourceManager => AppResources.ResourceManager;

        /// <summary>
        /// Converter the translated text goes through.
        /// </summary>
        public IValueConverter Converter { get; set; }

        public new string ProvideValue(IServiceProvider serviceProvider)
        {
            var text = base.ProvideValue(serviceProvider);
            return Converter == null
                ? text
                : Converter.Convert(text, typeof(string), null, CultureInfo.CurrentUICulture)?.ToString();
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }
}
