using System.Collections.Generic;

namespace Gardaria.Employee.Notify.Entities.DataModel.Simulator
{
    /// <summary>
    /// A trainee as seen by a trainer, with their pending session and qualifications.
    /// </summary>
    public class Trainee
    {
        /// <summary>
        /// Has an active sim session
        /// </summary>
        public bool HasPendingSessions { get; set; }
        
        /// <summary>
        /// Details of the trainee's session.
        /// </summary>
        public Session Session { get; set; }

        /// <summary>
        /// Trainee Identifier
        /// </summary>
        public int Id { get; set; }
        
        /// <summary>
        /// Name of trainee
        /// </summary>
        public string Name { get; set; }
        
        /// <summary>
        /// Trainee license number
        /// </summary>
        public string LicenseNumber { get; set; }
        
        /// <summary>
        /// Active trainee qualification
        /// </summary>
        public List<ActiveTrainingQualification> ActiveTrainingQualifications { get; set; }
        
        /// <summary>
        /// Rank
        /// </summary>
        public Rank Rank { get; set; }
    }

    /// <summary>
    /// Crew rank, with an id, a code and a description.
    /// </summary>
    public class Rank
    {
        /// <summary>
        /// Rank identifier
        /// </summary>
        public int Id { get; set; }
        
        /// <summary>
        /// Rank code
        /// </summary>
        public string Code { get; set; }
        
        /// <summary>
        /// Rank description
        /// </summary>
        public string Description { get; set; }
    }
}
