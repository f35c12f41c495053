/*
 * Summarises available points, in-progress order and point counts, and orders placed in the
 * current year.
 */
namespace Gardaria.Employee.Staff.Uniformity.Api.Entities.Response;

public class UniformitySummaryResponse
{
    public int AvailablePoints { get; set; }

    public int InProgressOrders { get; set; }

    public int InProgressPoints { get; set; }

    public int OrdersInActualYear { get; set; }
}
