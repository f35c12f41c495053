using System.Resources;
using Gardaria.Employee.Forms.Extensions;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Notify.Forms.Extensions
{
    /// <summary>
    /// {resx:NotifyTranslate Key}: a text of the crew area's resources (AppResources of
    /// Gardaria.Employee.Notify.Resources).
    /// </summary>
    public class NotifyTranslateExtension : TranslateExtension
    {
        protected override ResourceManager ResourceManager => AppResources.ResourceManager;
    }
}
