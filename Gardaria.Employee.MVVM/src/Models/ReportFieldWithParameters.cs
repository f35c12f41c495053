/*
 * Subclass of ReportField that adds no members, so it behaves exactly like its base.
 */
using Gardaria.Employee.Entities.DataModel;
using Xamarin.Forms;

namespace Gardaria.Employee.MVVM.Models
{
    public class ReportFieldWithParameters : ReportField
    {        
    }
}
