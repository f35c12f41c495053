/*
 * Shares the GetSolicitudNotaGastoById root with ExpenseLinesInformationRequest but carries a
 * user, date range and state instead.
 */
using System;
using System.Xml.Serialization;

namespace Gardaria.Employee.Staff.Expenses.Api.Entities.Request
{
    [XmlRoot(ElementName = "GetSolicitudNotaGastoById", Namespace = "http://tempuri.org/")]
    public class ExpenseTaskWithFilterInformationRequest
    {
        [XmlElement(ElementName = "Usuario")]
        public string UserName { get; set; }

        /// <summary>
        /// Dates are non-nullable, so XmlSerializer always writes Inicio and Fin, using
        /// DateTime.MinValue when unset.
        /// </summary>
        [XmlElement(ElementName = "Inicio")]
        public DateTime InitialDate { get; set; }

        [XmlElement(ElementName = "Fin")]
        public DateTime EndDate { get; set; }

        [XmlElement(ElementName = "Estado")]
        public string State { get; set; }
    }
}
