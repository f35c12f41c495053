/*
 * Trainee rank given by a numeric id, a code and a description.
 */
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request.Simulator
{
    [ExcludeFromCodeCoverage]
    public class Rank
    {
        public int Id { get; set; }

        public string Code { get; set; }

        public string Description { get; set; }
    }
}
