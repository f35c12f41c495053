/*
 * Derives from DataTemplate but only carries another template and a size, set at construction or
 * later through its properties.
 */
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.TemplateSelector
{
    public class SizedDataTemplate : DataTemplate
    {
        public SizedDataTemplate(DataTemplate dataTemplate, double size)
        {
            DataTemplate = dataTemplate;
            Size = size;
        }

        public DataTemplate DataTemplate { get; set; }
        public double Size { get; set; }
    }
}
