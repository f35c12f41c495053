/*
 * Crew details on a flight: check-in flag, categories and training code, plus two indicator
 * strings that differ only in letter case.
 */
using System.Linq;
using System.Collections.Generic;
using WelsaLin.Domain.Calendar.ValueObject.Base;
using WelsaLin.CrossCutting;

namespace WelsaLin.Domain.Calendar.ValueObject.Activities.Flight
{
    public class CrewFlightDetail : CrewDetail
    {
        public const string ArckTraineeIndicator = "- k";
        public const string ArckTrainerIndicator = "- K";

        public bool CheckIn { get; set; }

        public IEnumerable<Category> Categories { get; set; }

        public string TrainingCode { get; set; }

        /// <summary>
        /// Example: two categories described "A" and "B" give "A, B"; when
        /// Categories.IsNullOrEmpty() is true the result is an empty string.
        /// </summary>
        public string FullCategories
        {
            get
            {
                return Categories.IsNullOrEmpty()
                    ? string.Empty
                    : string.Join(", ", Categories.Select(category => category.Description));
            }
        }
    }
}
