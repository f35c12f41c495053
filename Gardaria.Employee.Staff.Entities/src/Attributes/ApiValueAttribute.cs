using System;
using System.Linq;

namespace Gardaria.Employee.Staff.Entities.Attributes
{
	/// <summary>
	/// Maps an enum member to the string sent to the API.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public class ApiValueAttribute : Attribute
	{
		// Virtual - This allows it to be overridden 
		public virtual string ApiValue { get; set; }

		public ApiValueAttribute(string apivalue)
		{
			this.ApiValue = apivalue;
		}
	}
}
