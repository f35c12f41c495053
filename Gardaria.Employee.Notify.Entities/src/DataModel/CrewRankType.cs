/*
 * Stored rank type that maps RankCodeAIMS to RankCode with a description, and holds
 * CabinOrTecnical as an int.
 */
using Gardaria.Employee.Notify.Entities.DataModel.Base;

namespace Gardaria.Employee.Notify.Entities.DataModel
{
    public class CrewRankType : NotifyBaseEntity
    {
        public CrewRankType() { }
        public int CrewRankTypeId { get; set; }
        public string RankCodeAIMS { get; set; }
        public string RankCode { get; set; }
        public string Description { get; set; }
        public int CabinOrTecnical { get; set; }
       
    }
}
