using System;
using System.Collections.Generic;

namespace Gardaria.Employee.Notify.Api.Entities.Response
{
    /// <summary>
    /// Shared schedule of a crew member and of the partners who share duties with them in the asked
    /// period.
    /// </summary>
    public class ResponseSharedScheduleDto
    {
        public ResponseSharedScheduleCrewDto Crew { get; set; }
        public List<ResponseSharedScheduleCrewDto> Partners { get; set; }
    }

    /// <summary>
    /// One crew member of a shared schedule with their days; PhotoUpdateDate tells when the photo
    /// last changed.
    /// </summary>
    public class ResponseSharedScheduleCrewDto
    {
        public int CrewId { get; set; }
        public string FullName { get; set; }
        public string Base { get; set; }
        public string Rank { get; set; }
        public DateTime? PhotoUpdateDate { get; set; }
        public List<ResponseSharedScheduleDayDto> SharedScheduleDays { get; set; }
    }

    /// <summary>
    /// The activities of one schedule day.
    /// </summary>
    public class ResponseSharedScheduleDayDto
    {
        public List<ResponseSharedScheduleActivityDto> Activities { get; set; }
    }

    /// <summary>
    /// One activity: its text and its begin and end times.
    /// </summary>
    public class ResponseSharedScheduleActivityDto
    {
        public string Activity { get; set; }
        public DateTime BeginActivity { get; set; }
        public DateTime EndActivity { get; set; }
    }
}
