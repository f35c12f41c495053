using System;
using System.Collections.Generic;

namespace Gardaria.Employee.Staff.Uniformity.Api.Entities.Request;

/// <summary>
/// Paging, sorting and filtering options for the product catalogue.
/// </summary>
public class ProductsFilterRequest
{
    /// <summary>
    /// The user's rank (for example "PILOTOS" or "TCPS"); only products for it are listed.
    /// </summary>
    public string Rank { get; set; }

    public string Gender { get; set; }

    /// <summary>
    /// Category ids to restrict to; null means every category.
    /// </summary>
    public List<Guid> Categories { get; set; }

    public int PageIndex { get; set; }

    public int PageSize { get; set; }

    public string SortBy { get; set; }

    public Enumerations.SortDirection SortDirection { get; set; }
}
