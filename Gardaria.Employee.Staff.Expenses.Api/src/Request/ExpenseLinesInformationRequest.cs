/*
 * Serialized as a GetSolicitudNotaGastoById root; UserName goes out as User and ExpenseId as
 * NotaId.
 */
using System.Xml.Serialization;

namespace Gardaria.Employee.Staff.Expenses.Api.Entities.Request
{
    [XmlRoot(ElementName = "GetSolicitudNotaGastoById", Namespace = "http://tempuri.org/")]
    public class ExpenseLinesInformationRequest
    {
        [XmlElement(ElementName = "User")]
        public string UserName { get; set; }

        [XmlElement(ElementName = "NotaId")]
        public string ExpenseId { get; set; }
    }
}
