/*
 * Result object for a save step, holding navigation and state flags plus an optional report
 * instance and its sections.
 */
using System.Collections.Generic;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.MVVM.IViewModels
{
    public class SaveResultsResult
    {
        public bool GoToMain { get; set; }
        public bool Reload { get; set; }
        public bool Closed { get; set; }
        public ReportInstance Instance { get; set; }
        public IEnumerable<ReportSection> Sections { get; set; }
        /// <summary>
        /// An untouched result reads as GoToMain and Closed true with Reload false, and with no
        /// instance or sections; callers override only what differs.
        /// </summary>
        public SaveResultsResult()
        {
            GoToMain = true;
            Reload = false;
            Closed = true;
            Instance = null;
            Sections = null;
        }
    }
}
