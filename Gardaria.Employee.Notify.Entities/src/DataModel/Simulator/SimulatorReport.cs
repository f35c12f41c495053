using System;
using System.Collections.Generic;

namespace Gardaria.Employee.Notify.Entities.DataModel.Simulator
{
    /// <summary>
    /// The report sent for one simulator session between a trainer and a trainee.
    /// </summary>
    public class SimulatorReport
    {
        /// <summary>
        /// Report creation Date
        /// </summary>
        public DateTime CreatedOn { get; set; }

        /// <summary>
        /// Session Date
        /// </summary>
        public DateTime SessionDate { get; set; }

        /// <summary>
        /// Trainer Crew Identifier
        /// </summary>
        public int TrainerCrewId { get; set; }

        /// <summary>
        /// Trainee Crew Identifier
        /// </summary>
        public int TraineeCrewId { get; set; }

        /// <summary>
        /// Code of the course
        /// </summary>
        public string CourseCode { get; set; }

        /// <summary>
        /// Session Type
        /// </summary>
        public string SessionType { get; set; }

        /// <summary>
        /// Array of files in base64
        /// </summary>
        public List<SimulatorReportImage> FileList { get; set; }

        /// <summary>
        /// Array of answered questions
        /// </summary>
        public List<SimulatorReportAnswer> Answers { get; set; }

        /// <summary>
        /// Array of free text questions
        /// </summary>
        public List<SimulatorReportFreeAnswer> FreeAnswers { get; set; }
    }

    /// <summary>
    /// A multiple-choice answer: the question and the id of the option that was chosen.
    /// </summary>
    public class SimulatorReportAnswer
    {
        public int QuestionId { get; set; }
        public int PossibleAnswerId { get; set; }
    }

    /// <summary>
    /// An answer to a question that has no options, given as text.
    /// </summary>
    public class SimulatorReportFreeAnswer
    {
        public int QuestionId { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// One attached file, carried as a base64 string together with its type.
    /// </summary>
    public class SimulatorReportImage
    {
        /// <summary>
        /// Image Content
        /// </summary>
        public string Content { get; set; }
        
        /// <summary>
        /// Image Type
        /// </summary>
        public SimulatorFileType Type { get; set; }
    }
}
