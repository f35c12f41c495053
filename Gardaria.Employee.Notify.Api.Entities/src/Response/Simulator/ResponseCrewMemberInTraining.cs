using System.Collections.Generic;
using Gardaria.Employee.Notify.Api.Entities.Request.SIMRequest;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Simulator
{
    /// <summary>
    /// A trainee in a simulator session of a day, with the trainer who runs it.
    /// </summary>
    public class ResponseCrewMemberInTraining
    {
        public int TrainerId { get; set; }
        public ResponseTrainee Trainee { get; set; }
    }

    /// <summary>
    /// The trainee and the session they are on; SessionTypes holds the numbers of the session
    /// types.
    /// </summary>
    public class ResponseTrainee
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string LicenseNumber { get; set; }
        public CrewRank Rank { get; set; }
        public short Module { get; set; }
        public short Year { get; set; }
        public short Session { get; set; }
        public List<int> SessionTypes { get; set; }
    }
}
