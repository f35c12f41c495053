/*
 * Produces a display name for an object: a non-empty Name from a ClassDescriptionAttribute on its
 * runtime type wins; otherwise the type name is returned, with "ViewModel" stripped for view
 * models and "Customization" stripped for report customizations.
 */
using System.Reflection;
using Gardaria.Employee.MVVM.Attributes;
using Gardaria.Employee.MVVM.IViewModels;
using Gardaria.Employee.MVVM.ViewModels.Base;

namespace Gardaria.Employee.MVVM.Extensions
{
    public static class ClassExtension
    {
        public const string ViewModelParameter = "ViewModel";

        public const string CustomizationParameter = "Customization";

        public static string GetCustomTypeName(this object @object)
        {
            foreach (var typeAttr in @object.GetType().GetCustomAttributes())
            {
                if (typeAttr is ClassDescriptionAttribute attrName)
                {
                    if (!string.IsNullOrEmpty(attrName.Name))
                        return attrName.Name;
                }      
            }

            var typeName = @object.GetType().Name;

            // Replace removes every occurrence in the name, not just a suffix, so OrdersViewModel
            // gives Orders.
            if (@object is BaseViewModel)
                return typeName.Replace(ViewModelParameter, string.Empty);
            else if(@object is IReportCustomization)
                return typeName.Replace(CustomizationParameter, string.Empty);

            return typeName;
        }
    }
}
