/*
 * Training activity with ground crew details stored as text, an info link, and the component and
 * course it belongs to.
 */
using System.Collections.Generic;
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Notify.Entities.DataModel.Scheduler.Base;

namespace Gardaria.Employee.Notify.Entities.DataModel.Scheduler.Activities
{
    public class GroundActivity : TrainingActivity
    {
        #region [ Properties ]
        
        [TextBlob(nameof(CrewsBlobbed))]
        public List<CrewGroundActivityDetail> CrewDetails { get; set; }
        public string CrewsBlobbed { get; set; }

        public string InfoLink { get; set; }

        public string Component { get; set; }

        public string Course { get; set; }

        /// <summary>
        /// True only when both Component and Course are non-null and non-empty; if either one is
        /// missing the result is false.
        /// </summary>
        public bool IsValid => !string.IsNullOrEmpty(Component) && !string.IsNullOrEmpty(Course);
        
        #endregion
    }
}
