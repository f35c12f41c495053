/*
 * Stores a crew member's id, name and rank code, with a list of integer qualification codes
 * serialized into QualificationsBlobbed.
 */
using System.Collections.Generic;
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Entities.DataModel.Base;

namespace Gardaria.Employee.Entities.DataModel
{
    public class TrainingQualifications : BaseEntity
    {
        public int CrewId { get; set; }
        public string CrewName { get; set; }
        public string CrewRankTypeCode { get; set; }

        [TextBlob(nameof(QualificationsBlobbed))]
        public List<int> Qualifications { get; set; }

        public string QualificationsBlobbed { get; set; }
    }
}
