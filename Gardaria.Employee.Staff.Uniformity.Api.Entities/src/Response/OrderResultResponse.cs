/*
 * Pairs an order's id with its order number as a result.
 */
using System;

namespace Gardaria.Employee.Staff.Uniformity.Api.Entities.Response;

public class OrderResultResponse
{
    public Guid Id { get; set; }

    public string OrderNumber { get; set; }
}
