using System;
using System.Globalization;
using System.Resources;
using Gardaria.Employee.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Extensions
{
    /// <summary>
    /// {resx:EmployeeTranslate Key}: a text of the employee core resources (AppResources of
    /// Gardaria.Employee.Resources). The text can be put into <see cref="StringFormat"/>
    /// ("{0}*" marks a required field) and then go through <see cref="Converter"/>.
    /// </summary>
    public class EmployeeTranslateExtension : TranslateExtension, IMarkupExtension<string>
    {
        protected override ResourceManager ResourceManager => AppResources.ResourceManager;

        /// <summary>
        /// Composite format the text is put into, as {0}.
        /// </summary>
        public string StringFormat { get; set; }

        /// <summary>
        /// Converter the (formatted) text goes through.
        /// </summary>
        public IValueConverter Converter { get; set; }

        public new string ProvideValue(IServiceProvider serviceProvider)
        {
            var text = base.ProvideValue(serviceProvider);

            if (!string.IsNullOrEmpty(StringFormat))
            {
                text = string.Format(CultureInfo.CurrentUICulture, StringFormat, text);
            }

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
