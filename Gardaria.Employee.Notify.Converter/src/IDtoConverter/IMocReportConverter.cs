/*
 * Declares mappings from Moc API responses to data models for detail files, cases and list items.
 * Files and list items have both a single-item and a list method, while cases are converted one at
 * a time.
 */
namespace Gardaria.Employee.Notify.Converter.IDtoConverter
{
    using System.Collections.Generic;

    using Gardaria.Employee.Notify.Api.Entities.Response;
    using Gardaria.Employee.Notify.Api.Entities.Response.Moc;
    using Gardaria.Employee.Notify.Entities.DataModel;

    public interface IMocReportConverter
    {
        List<MocDetailFile> ConvertMocDetailFiles(List<MocFileResponse> response);

        MocDetailFile ConvertMocDetailFile(MocFileResponse response);

        MocCase ConvertMocReport(MocCaseResponse response);

        MocListItem ConvertMocListItem(ResponseMocListItem response);

        List<MocListItem> ConvertMocListItems(List<ResponseMocListItem> response);
    }
}
