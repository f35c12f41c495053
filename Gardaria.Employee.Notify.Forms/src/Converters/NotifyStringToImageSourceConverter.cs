using System.Reflection;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Notify.Forms.Converters
{
    /// <summary>
    /// Looks up images embedded under the Images folder of the assembly that holds the crew area's
    /// AppResources, for example "clock.svg".
    /// </summary>
    public class NotifyStringToImageSourceConverter : StringToImageSourceConverter
    {
        protected override Assembly ResourcesAssembly
        {
            get { return typeof(AppResources).GetTypeInfo().Assembly; }
        }
    }
}
