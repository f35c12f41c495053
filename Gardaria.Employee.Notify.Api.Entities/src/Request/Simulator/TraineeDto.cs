/*
 * Trainee for simulator reporting: id, name, licence number, rank and active training
 * qualifications, plus a Session and a HasPendingSessions flag.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request.Simulator
{
    [ExcludeFromCodeCoverage]
    public class TraineeDto
    {
        public bool HasPendingSessions { get; set; }

        public Session Session { get; set; }

        public int Id { get; set; }

        public string Name { get; set; }

        public string LicenseNumber { get; set; }

        public List<ActiveTrainingQualificationDto> ActiveTrainingQualifications { get; set; }

        public Rank Rank { get; set; }
    }
}
