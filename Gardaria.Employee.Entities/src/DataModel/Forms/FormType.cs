/*
 * Form kinds; Report, the only member, has value 0.
 */
namespace Gardaria.Employee.Entities.DataModel.Forms
{
    public enum FormType
    {
        Report
    }
}
