/*
 * Describes one product line in an order: its id, name, reference, size, height, quantity, points
 * and raw image bytes.
 */
using System;

namespace Gardaria.Employee.Staff.Uniformity.Api.Entities.Request;

public class ProductRequest
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    public string ReferenceNumber { get; set; }
    
    public string Size { get; set; }
    
    public string Height { get; set; }

    public int Quantity { get; set; }

    public int Points { get; set; }

    public byte[] Image { get; set; }
}
