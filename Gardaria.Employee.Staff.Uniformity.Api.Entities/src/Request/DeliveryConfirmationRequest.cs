/*
 * Carries an order's id with a free-text comment and a star count.
 */
using System;

namespace Gardaria.Employee.Staff.Uniformity.Api.Entities.Request;

public class DeliveryConfirmationRequest
{
    public Guid OrderId { get; set; }

    public string Comments { get; set; }

    public int Stars { get; set; }
}
