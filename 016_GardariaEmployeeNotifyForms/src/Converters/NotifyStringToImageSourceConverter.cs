using System.Reflection;
using Gardaria.Employee.Forms.Converters;

namespace Gardaria.Employee.Notify.Forms.Converters
{
    /// <summary>
    /// Looks up images embedded under the Images folder of the crew area's Forms assembly, for
    /// example "clock.svg".
    /// </summary>
    public class NotifyStringToImageSourceConverter : StringToImageSourceConverter
    {
        protected override Assembly ResourcesAssembly
        {
            get { return typeof(NotifyStringToImageSourceConverter).GetTypeInfo().Assembly; }
        }
    }
}
