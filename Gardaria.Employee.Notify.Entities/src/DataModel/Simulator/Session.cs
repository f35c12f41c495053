using System;

namespace Gardaria.Employee.Notify.Entities.DataModel.Simulator
{
    /// <summary>
    /// A scheduled simulator session, with its facility and course.
    /// </summary>
    public class Session
    {
        /// <summary>
        /// Facility
        /// </summary>
        public Facility Facility { get; set; }

        /// <summary>
        /// Session Type
        /// </summary>
        public string SessionType { get; set; }

        /// <summary>
        /// Course
        /// </summary>
        public Course Course { get; set; }

        /// <summary>
        /// Date of the session
        /// </summary>
        public DateTime SessionDate { get; set; }
    }

    /// <summary>
    /// A qualification the trainee is currently training for.
    /// </summary>
    public class ActiveTrainingQualification
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
    }
}
