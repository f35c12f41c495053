/*
 * Ground training activity with crew details, component and course names, a validity check and a
 * role order list.
 */
using System.Collections.Generic;
using WelsaLin.CrossCutting;
using WelsaLin.Domain.Calendar.ValueObject.Activities.Ground;
using WelsaLin.Domain.Calendar.ValueObject.Base;
using WelsaLin.Domain.Calendar.ValueObject.Settings;
using WelsaLin.Domain.Common.Enums.Training;
using SQLiteNetExtensions.Attributes;

namespace WelsaLin.Domain.Calendar.ValueObject.Activities
{
    public class GroundActivity : TrainingActivity
    {
        [TextBlob(nameof(CrewsBlobbed))]
        public List<CrewGroundActivityDetail> CrewDetails { get; set; }

        public string CrewsBlobbed { get; set; }

        public string Component { get; set; }

        public string Course { get; set; }

        /// <summary>
        /// Valid only when Component and Course are non-empty and CrewDetails passes the negated
        /// IsNullOrEmpty check.
        /// </summary>
        public bool IsValid => !string.IsNullOrEmpty(Component) && !string.IsNullOrEmpty(Course) && !CrewDetails.IsNullOrEmpty();

        /// <summary>
        /// Builds a new list on every read, so a caller that changes the list never alters the
        /// order others see.
        /// </summary>
        public static List<Role> RoleOrder => new List<Role>
        {
            Role.Instructor,
            Role.Trainee,
            Role.ObserverInstructor,
            Role.UnderSVInstructor,
            Role.TraineeInstructor,
            Role.SupportCrew
        };

        public override bool IsNavigableActivity => true;
    }
}
