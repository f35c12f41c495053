using Gardaria.Employee.Entities.DataModel.Base;

namespace WelsaLin.Domain.LineCheck.ValueObject
{
    /// <summary>
    /// One possible rating of a line-check question (e.g. code "Y" or "N"); Pressed marks the one
    /// chosen in a report. Stored as a row keyed by the Id of its base entity.
    /// </summary>
    public class LineCheckQualification : BaseEntity
    {
        public string Code { get; set; }

        public string Name { get; set; }

        public string Color { get; set; }

        public int Order { get; set; }

        public bool Pressed { get; set; }
    }
}
