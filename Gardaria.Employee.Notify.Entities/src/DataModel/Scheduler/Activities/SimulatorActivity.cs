/*
 * Simulator training activity that stores crew details as text; whenever Planifications is given a
 * list that passes IsValid, it appends a closing "End" entry if the list has none.
 */
using System.Collections.Generic;
using System.Linq;
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Notify.Entities.DataModel.Scheduler.Base;

namespace Gardaria.Employee.Notify.Entities.DataModel.Scheduler.Activities
{
    public class SimulatorActivity : TrainingActivity
    {
        #region [ Sparams ]

        private const string EndPlanificationTitle = "End";

        #endregion

        #region [ Properties ]

        [TextBlob( nameof( CrewsBlobbed ) )]
        public List<CrewSimulatorDetail> CrewDetails { get; set; }
        public string CrewsBlobbed { get; set; }
        
        /// <summary>
        /// True when at least one planification exists and the Title of the first one differs from
        /// the activity Title.
        /// </summary>
        public bool IsValid => this.Planifications.Any() && this.Planifications.First().Title != Title; 

        private List<Planification> _planifications;

        public override List<Planification> Planifications
        {
            get => _planifications;
            set
            {
                _planifications = value;
                // Setting null skips the check, because IsValid enumerates the list.
                if (_planifications != null && IsValid)
                {
                    // Checking for an existing "End" title stops a repeated assignment of the same
                    // list from adding a second closing entry.
                    if (!_planifications.Any(p => p.Title == EndPlanificationTitle))
                    {
                        // Begin and End both take EndActivity, which is the End of the last
                        // existing entry, and Order is Count + 1 taken before the add; with three
                        // entries ending at 12:00 the new entry is 12:00-12:00 with Order 4.
                        _planifications.Add(new Planification
                        {
                            Begin = this.EndActivity,
                            End = this.EndActivity,
                            Title = EndPlanificationTitle,
                            Order = _planifications.Count + 1
                        });
                    }
                }
            }
        }
        
        public string SyllabusLink { get; set; }

        public string InfoLink { get; set; }

        #endregion
    }
}
