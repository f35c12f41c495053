namespace Gardaria.Employee.Staff.Uniformity.Api.Entities.Request;

/// <summary>
/// Enumerations sent in the Uniformity API request bodies.
/// </summary>
public static class Enumerations
{
    /// <summary>
    /// Sort direction, sent as its number: 0 ascending, 1 descending.
    /// </summary>
    public enum SortDirection
    {
        ASC = 0,
        DESC = 1
    }
}
