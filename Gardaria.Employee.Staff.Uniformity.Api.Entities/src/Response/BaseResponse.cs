/*
 * Describes a base with its contact details, an enabled flag and creation, update and deletion
 * timestamps.
 */
using System;

namespace Gardaria.Employee.Staff.Uniformity.Api.Entities.Response;

public class BaseResponse
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    public string Address { get; set; }

    public string ContactPhone { get; set; }

    public string ContactMail { get; set; }

    public bool Enabled { get; set; }

    public DateTime CreatedAt { get; set; }

    public DateTime? UpdatedAt { get; set; }

    public DateTime? DeletedAt { get; set; }

    /// <summary>
    /// Computed on each read: Name "North" and Address "Main 1" give "North: Main 1", and a null
    /// part becomes empty.
    /// </summary>
    public string PickUpBaseCI => $"{Name}: {Address}";
}
