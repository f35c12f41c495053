/*
 * Converts MOC case responses into data-model objects. A case detail becomes a MocCase whose files
 * are mapped one by one through ConvertMocDetailFile, and list responses become MocListItem lists.
 * The methods keep no state and can be called in any order.
 */
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Notify.Api.Entities.Response;
using Gardaria.Employee.Notify.Api.Entities.Response.Moc;
using Gardaria.Employee.Notify.Converter.IDtoConverter;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.Converter.DtoConverter
{
    public class MocReportConverter : IMocReportConverter
    {
        public MocDetailFile ConvertMocDetailFile(MocFileResponse response)
        {
            return new MocDetailFile
            {
                Id = response.Id,
                File = response.File,
                Name = response.Name
            };
        }

        public List<MocDetailFile> ConvertMocDetailFiles(List<MocFileResponse> response)
        {
            // A null file list gives an empty list rather than null, so a MocCase built by
            // ConvertMocReport always has a non-null Files collection.
            return response != null ? response.Select(ConvertMocDetailFile).ToList() : Enumerable.Empty<MocDetailFile>().ToList();
        }

        public MocCase ConvertMocReport(MocCaseResponse response)
        {
            // Every value is read from MocCaseDetail, so a response without a detail throws
            // NullReferenceException. CreationDate and TechnicianArrival are stored as
            // ReportCreatedDateTime and TechnicalArrivalDateTime.
            return new MocCase
            {
                AircraftCode = response.MocCaseDetail.AircraftCode,
                Description = response.MocCaseDetail.Description,
                Parking = response.MocCaseDetail.Parking,
                PilotCode = response.MocCaseDetail.PilotCode,
                ReportCreatedDateTime = response.MocCaseDetail.CreationDate,
                Station = response.MocCaseDetail.Station,
                Status = response.MocCaseDetail.Status,
                TechnicalArrivalDateTime = response.MocCaseDetail.TechnicianArrival,
                Files = ConvertMocDetailFiles(response.MocCaseDetail.Files)
            };
        }

        public MocListItem ConvertMocListItem(ResponseMocListItem response)
        {
            return new MocListItem
            {
                AircraftCode = response.AircraftCode,
                MOCCaseId = response.MOCCaseId,
                Subject = response.Subject
            };
        }
         
        public List<MocListItem> ConvertMocListItems(List<ResponseMocListItem> response)
        {
            // Unlike ConvertMocDetailFiles, a null input returns null here rather than an empty
            // list, so callers must check the result.
            return response == null ? null : response.Select(ConvertMocListItem).ToList();
        }
    }
}
