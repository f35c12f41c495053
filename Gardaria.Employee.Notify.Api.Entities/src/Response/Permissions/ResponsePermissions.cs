using System.Collections.Generic;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Permissions
{
    /// <summary>
    /// What a crew member may see: the kinds of report they may send and the views they may open.
    /// </summary>
    public class ResponsePermissions
    {
        public List<ResponseReportPermissionsEnum> Reports { get; set; }
        public List<ResponseViewPermissionsEnum> Views { get; set; }
    }
}
