using System;
using System.Reflection;
using Gardaria.Employee.Resources;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Converters
{
	/// <summary>
	/// Turns an image file name into the image embedded in the employee core resources
	/// (Gardaria.Employee.Resources); usable as {converters:EmployeeStringToImageSourceConverter}.
	/// </summary>
	public class EmployeeStringToImageSourceConverter : StringToImageSourceConverter, IMarkupExtension
	{
		protected override Assembly ResourcesAssembly
		{
			get { return typeof(AppResources).GetTypeInfo().Assembly; }
		}

		public object ProvideValue(IServiceProvider serviceProvider)
		{
			return this;
		}
	}
}
