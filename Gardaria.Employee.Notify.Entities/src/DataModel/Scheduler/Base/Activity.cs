/*
 * Abstract base of the old calendar activities, holding descriptive fields plus an ordered
 * Planifications list from which start, end, total time and the multi-day flag are derived.
 * Planifications and the description key and value lists are kept as text in paired blob
 * properties.
 */
using System;
using SQLiteNetExtensions.Attributes;
using System.Collections.Generic;
using System.Linq;

namespace Gardaria.Employee.Notify.Entities.DataModel.Scheduler.Base
{
    /// <summary>
    /// BaseActivity from old calendar, to refer new calendar, use WelsaLin.Domain.Calendar.ValueObjects.Base
    /// </summary>
    [Obsolete("BaseActivity from old calendar, to refer new calendar, use WelsaLin.Domain.Calendar.ValueObjects.Base")]
    public abstract class Activity
    {
        #region [ Properties ]

        public string Title { get; set; }
        public string Description { get; set; }
        public string TypeActivity { get; set; }
        public bool IsAllDayEvent { get; set; }
        public string Group { get; set; }
        public int Color { get; set; }

        /// <summary>
        /// Begin of the first planification in the list, or default DateTime (DateTime.MinValue)
        /// when the list is empty; list order decides, not the earliest Begin.
        /// </summary>
        public virtual DateTime BeginActivity
        {
            get
            {
                if (!Planifications.Any())
                {
                    return new DateTime();
                }
                
                return Planifications.First().Begin;
            }
        }
        /// <summary>
        /// End of the last planification by list position, or DateTime.MinValue when the list is
        /// empty.
        /// </summary>
        public virtual DateTime EndActivity
        {
            get
            {
                if (!Planifications.Any())
                {
                    return new DateTime();
                }

                return Planifications.Last().End;
            }
        }
        /// <summary>
        /// An empty list gives MinValue minus MinValue, which is TimeSpan.Zero.
        /// </summary>
        public virtual TimeSpan TotalTime => EndActivity - BeginActivity;
        /// <summary>
        /// Compares only the day of the month; e.g. Begin at 23:00 on day 5 and End at 01:00 on day
        /// 6 gives true.
        /// </summary>
        public bool IsMoreThanOneDayActivity => BeginActivity.Day != EndActivity.Day;

        [TextBlob(nameof(PlanificationsBlobbed))]
        public virtual List<Planification> Planifications { get; set; }
        public string PlanificationsBlobbed { get; set; }
        
        [TextBlob(nameof(DescriptionKeysBlobbed))]
        public List<string> DescriptionKeys { get; set; }
        public string DescriptionKeysBlobbed { get; set; }
        
        [TextBlob(nameof(DescriptionValuesBlobbed))]
        public List<string> DescriptionValues { get; set; }
        public string DescriptionValuesBlobbed { get; set; }

        #endregion
    }
    
    public class Planification
    {
        #region [ Properties ]

        public DateTime Begin { get; set; }
        public DateTime End { get; set; }
        public string Title { get; set; }
        public int Order { get; set; }

        /// <summary>
        /// End minus Begin; the result is negative if End comes before Begin.
        /// </summary>
        public TimeSpan Duration => End - Begin;

        #endregion
    }
    
    public class Description
    {
        public string FirstColumn { get; set; }
        public string SecondColumn { get; set; }
    }
}
