/*
 * Summarises a product for listings, with its image as raw bytes, gender, category as text and an
 * optional unit limit.
 */
using System;

namespace Gardaria.Employee.Staff.Uniformity.Api.Entities.Response;

public class ProductsResponse
{
    public Guid Id { get; set; }

    public string Name { get; set; }
    
    public string ReferenceNumber { get; set; }

    public int Points { get; set; }

    public byte[] Image { get; set; }

    public string Gender { get; set; }

    public string Category { get; set; }

    /// <summary>
    /// A byte, so it holds 0 to 255 or null.
    /// </summary>
    public byte? MaxUnitsLimit { get; set; }
}
