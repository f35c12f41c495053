using System;
using WelsaLin.Domain.Handover.Enum;

namespace WelsaLin.Domain.Handover.ValueObject
{
    /// <summary>
    /// A handover task for crew control: sent from the app (title, description, crew and category)
    /// or read back from the service. Metadata is free text, e.g. a JSON operation date.
    /// </summary>
    public class Handover
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public TaskType TaskType { get; set; }

        public string Metadata { get; set; }

        public string FlightNumber { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }

        public int? CrewId { get; set; }

        /// <summary>
        /// Id of the service's <see cref="Category"/> the task is filed under.
        /// </summary>
        public short CategoryId { get; set; }
    }
}
