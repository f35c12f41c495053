using Gardaria.Employee.Forms.Extensions;
using Gardaria.Employee.Staff.Resources;
using System.Resources;

namespace Gardaria.Employee.Staff.Forms.Extensions
{
    /// <summary>
    /// Lookups go to AppResources.ResourceManager rather than the base extension's own resource
    /// manager.
    /// </summary>
    public class StaffTranslateExtension : TranslateExtension
    {
        protected override ResourceManager ResourceManager => AppResources.ResourceManager;
    }
}
