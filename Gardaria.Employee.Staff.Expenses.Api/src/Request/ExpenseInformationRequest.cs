/*
 * XmlSerializer writes this as a GetMisSolicitudes root element holding a single UserName child.
 */
using System.Xml.Serialization;

namespace Gardaria.Employee.Staff.Expenses.Api.Entities.Request
{
    [XmlRoot(ElementName = "GetMisSolicitudes", Namespace = "http://tempuri.org/")]
    public class ExpenseInformationRequest
    {
        [XmlElement(ElementName = "UserName")]
        public string UserName { get; set; }
    }
}
