/*
 * Property names for tracking, numbered 0 to 14 in order, so inserting a member renumbers the ones
 * after it.
 */
using System;
namespace Gardaria.Employee.Entities.Enums
{
    public enum TrackingProperties
    {
        Username,
        IsCrew,
        Area,
        Category,
        Department,
        EmployeeJob,
        Profile,
        Base,
        Rank,
        Email,
        EmployeeNumber,
        CrewId,
        Range,
        Role,
        Title
    }
}
