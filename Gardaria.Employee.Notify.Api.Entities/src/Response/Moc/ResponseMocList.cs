using System.Collections.Generic;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Moc
{
    /// <summary>
    /// The maintenance cases a crew member reported today.
    /// </summary>
    public class ResponseMocList
    {
        public List<ResponseMocListItem> MocCases { get; set; }
    }
}
