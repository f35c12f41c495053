/*
 * Summarises one order for listings: id, reference number, status code, date and points.
 */
using System;

namespace Gardaria.Employee.Staff.Uniformity.Api.Entities.Response;

public class OrdersResponse
{
    public Guid Id { get; set; }

    public string ReferenceNumber { get; set; }

    public int Status { get; set; }

    public DateTime Date { get; set; }

    public int Points { get; set; }
}
