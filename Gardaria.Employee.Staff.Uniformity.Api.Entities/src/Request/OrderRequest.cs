/*
 * Carries the data for placing an order: the requester's rank, gender, bases, identity and contact
 * details, a signature image as a string, a street address, pickup addresses, comments, a points
 * total and the list of requested products.
 */
using System.Collections.Generic;

namespace Gardaria.Employee.Staff.Uniformity.Api.Entities.Request;

public class OrderRequest
{
    public string Rank { get; set; }

    public string Gender { get; set; }

    public string ADBase { get; set; }

    public string Base { get; set; }

    public string DNI { get; set; }

    public string Mobile { get; set; }

    public string Email { get; set; }

    public string SignatureImage { get; set; }

    public string AddressStreet { get; set; }

    public string AddressNumber { get; set; }

    public string AddressPopulation { get; set; }

    public string AddressZipCode { get; set; }

    public string BasePickupAddress { get; set; }

    public string Comments { get; set; }

    public int Points { get; set; }

    /// <summary>
    /// Kept as a plain int with no range check in this class.
    /// </summary>
    public int DeliveryTypeInsignia { get; set; }

    public string BasePickupInsignia { get; set; }

    public string BasePickupInsigniaAddress { get; set; }

    public List<ProductRequest> Products { get; set; }
}
