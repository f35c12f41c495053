/*
 * Simulator training activity whose Planifications setter appends a closing zero-length "End"
 * entry when the list is valid and lacks one.
 */
using System.Collections.Generic;
using System.Linq;
using SQLiteNetExtensions.Attributes;
using WelsaLin.Domain.Calendar.ValueObject.Activities.Simulator;
using WelsaLin.Domain.Calendar.ValueObject.Base;
using WelsaLin.Domain.Calendar.ValueObject.Settings;
using WelsaLin.Domain.Common.Enums.Training;

namespace WelsaLin.Domain.Calendar.ValueObject.Activities
{
    public class SimulatorActivity : TrainingActivity
    {
        private const string EndPlanificationTitle = "End";
        private List<Planification> _planifications;

        [TextBlob(nameof(CrewsBlobbed))]
        public List<CrewSimulatorDetail> CrewDetails { get; set; }

        public string CrewsBlobbed { get; set; }

        /// <summary>
        /// Needs at least one planification, and the first one's Title must differ from the
        /// activity Title. It reads Title, so the outcome depends on whether Title was set before
        /// Planifications.
        /// </summary>
        public bool IsValid => Planifications.Any() && Planifications.First().Title != Title;

        public static List<Role> RoleOrder => new List<Role>
        {
            Role.Instructor,
            Role.Trainee,
            Role.ObserverInstructor,
            Role.UnderSVInstructor,
            Role.TraineeInstructor,
            Role.SupportCrew
        };

        public override List<Planification> Planifications
        {
            get => _planifications;
            set
            {
                // Stored first because IsValid and UtcEndActivity both read the field. The given
                // list itself is changed, not a copy of it.
                _planifications = value;

                if (_planifications != null && IsValid && _planifications.All(p => p.Title != EndPlanificationTitle))
                {
                    // Begin and End take the last existing End, because the initializer is
                    // evaluated before Add runs. With three entries, Order becomes 4.
                    _planifications.Add(new Planification()
                    {
                        Begin = UtcEndActivity,
                        End = UtcEndActivity,
                        Title = EndPlanificationTitle,
                        Order = _planifications.Count + 1
                    });
                }
            }
        }

        public override bool IsNavigableActivity => true;
    }
}
