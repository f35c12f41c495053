/*
 * Describes a single order in full: status, date, points, reference, requester identity and
 * contact, addresses, comments, products, feedback and a pickup document as raw bytes.
 */
using System;
using System.Collections.Generic;
using Gardaria.Employee.Staff.Uniformity.Api.Entities.Request;

namespace Gardaria.Employee.Staff.Uniformity.Api.Entities.Response;

public class OrderResponse
{
    public Guid Id { get; set; }

    public int Status { get; set; }

    public DateTime Date { get; set; }

    public int Points { get; set; }

    /// <summary>
    /// Most string properties start as empty rather than null, so unset values read as empty text.
    /// </summary>
    public string ReferenceNumber { get; set; } = string.Empty;

    public string CollectionBase { get; set; } = string.Empty;

    public string UserName { get; set; } = string.Empty;

    public string Base { get; set; } = string.Empty;

    public string DNI { get; set; } = string.Empty;

    public string Mobile { get; set; } = string.Empty;

    public string Email { get; set; } = string.Empty;

    public string BasePickupAddress { get; set; } = string.Empty;

    public string AddressStreet { get; set; } = string.Empty;

    public string AddressNumber { get; set; } = string.Empty;

    public string AddressPopulation { get; set; } = string.Empty;

    public string AddressZipCode { get; set; } = string.Empty;

    public string Comments { get; set; } = string.Empty;

    /// <summary>
    /// Reuses the request product shape, so items carry the same fields as the order request.
    /// </summary>
    public List<ProductRequest> Products { get; set; }

    /// <summary>
    /// Nullable, so an order without feedback can have no star count, while the feedback comment
    /// defaults to empty.
    /// </summary>
    public int? FeedBackStars { get; set; }

    public string FeedBackComment { get; set; } = string.Empty;

    public byte[] PickupDocument { get; set; }
}
