/*
 * Same XML root and single UserName element as ExpenseInformationRequest, so both serialize to
 * identical documents.
 */
using System.Xml.Serialization;

namespace Gardaria.Employee.Staff.Expenses.Api.Entities.Request
{
    [XmlRoot(ElementName = "GetMisSolicitudes", Namespace = "http://tempuri.org/")]
    public class ExpenseTaskInformationRequest
    {
        [XmlElement(ElementName = "UserName")]
        public string UserName { get; set; }
    }
}
