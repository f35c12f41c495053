/*
 * Describes a paged, sorted query over orders, with date bounds kept as strings and a list of
 * status codes.
 */
using System.Collections.Generic;

namespace Gardaria.Employee.Staff.Uniformity.Api.Entities.Request;

public class OrdersFilterRequest
{
    public string From { get; set; }
    
    public string To { get; set; }
    
    public List<int> Status { get; set; }

    /// <summary>
    /// Starts at 0; unset requests also get ten per page, sorted by Date in descending order.
    /// </summary>
    public int PageIndex { get; set; }

    public int PageSize { get; set; } = 10;

    public string SortBy { get; set; } = "Date";

    public int SortDirection { get; set; } = (int)Enumerations.SortDirection.DESC;
}
