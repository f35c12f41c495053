/*
 * XAML markup extension that builds a new SizedDataTemplate from its Template and Size properties
 * each time a value is requested. The non-generic interface member forwards to the typed
 * ProvideValue.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Gardaria.Employee.Forms.TemplateSelector
{
    public class SizedDataTemplateExtension : IMarkupExtension<SizedDataTemplate>
    {
        public double Size { get; set; }
        public DataTemplate Template { get; set; }

        public SizedDataTemplate ProvideValue(IServiceProvider serviceProvider)
        {
            return new SizedDataTemplate(Template, Size);
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }
}
