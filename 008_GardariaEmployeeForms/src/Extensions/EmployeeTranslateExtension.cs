using System.Resources;
using Gardaria.Employee.Resources;

namespace Gardaria.Employee.Forms.Extensions
{
    /// <summary>
    /// {resx:EmployeeTranslate Key}: a text of the employee core resources (AppResources of
    /// Gardaria.Employee.Resources).
    /// </summary>
    public class EmployeeTranslateExtension : TranslateExtension
    {
        protected override ResourceManager ResourceManager => AppResources.ResourceManager;
    }
}
