/*
 * Looks up image resources in the assembly that holds the staff AppResources type.
 */
using System.Reflection;
using Gardaria.Employee.Staff.Resources;

namespace Gardaria.Employee.Forms.Converters
{
	public class StaffStringToImageSourceConverter : StringToImageSourceConverter
	{
		protected override Assembly ResourcesAssembly
		{
			get { return typeof(AppResources).GetTypeInfo().Assembly; }
		}
	}
}
