/*
 * Maps the data-model duty time exceedance onto the request type of the same name, renaming the
 * captain, first officer and purser name fields and stamping the creation time at the moment of
 * conversion.
 */
using Gardaria.Employee.Notify.Api.Entities.Request.ExcessActivityReport_Request;
using Gardaria.Employee.Notify.Converter.IRequestConverter;

namespace Gardaria.Employee.Notify.Converter.RequestConverter
{
    public class ExcessActivityReportRequestConverter : IExcessActivityReportRequestConverter
    {
        public DutyTimeExceedance GetDutyReportRequest(Entities.DataModel.DutyTimeExceedance dataModel)
        {
            return new DutyTimeExceedance
            {
                 OperationDate = dataModel.ReportDate.Value,
                 FlightNumber = short.Parse(dataModel.FlightNumber),
                 CaptainName = dataModel.CpName,
                 FirstOfficerName = dataModel.FoName,
                 PurserName = dataModel.JcName,
                 AircraftRegistration = dataModel.Aircraft,
                 DepartureTime = dataModel.DepartureTime,
                 ArrivalTime = dataModel.ArrivalTime,
                 ExcessActivityTime = dataModel.OverDutyTime,
                 Comments = dataModel.Comments,
                 CreatedOn = System.DateTime.Now,
                 CaptainSignature = dataModel.Signature,
                 CommanderDiscretionApply = dataModel.CommanderDiscretionApply
            };
        }

    }
}
