/*
 * Pairs a category's id with its name for output.
 */
using System;

namespace Gardaria.Employee.Staff.Uniformity.Api.Entities.Response;

public class CategoryResponse
{
    public Guid Id { get ; set; }

    public string Name { get; set; }
}
