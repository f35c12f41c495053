/*
 * Records a numeric free-form answer to a facility question. Its equality and cloning follow the
 * same rules as FacilityAnswer.
 */
using System;
using SQLiteNetExtensions.Attributes;

namespace Gardaria.Employee.Notify.Entities.DataModel.FlightReport {
    public class FacilityFreeAnswer : IEquatable<FacilityFreeAnswer> {
        public long Id { get; set; }
        public int QuestionId { get; set; }
        public int? NumberValue { get; set; }

        /// <summary>
        /// Id is ignored. A null NumberValue equals only another null, so unanswered questions
        /// match each other.
        /// </summary>
        public bool Equals (FacilityFreeAnswer other) {
            return this.NumberValue == other.NumberValue
                   && this.QuestionId == other.QuestionId;
        }

        /// <summary>
        /// Id is copied so the clone stays tied to the same stored answer.
        /// </summary>
        public FacilityFreeAnswer Clone () {
            return new FacilityFreeAnswer {
                Id = this.Id,
                QuestionId = this.QuestionId,
                NumberValue = this.NumberValue
            };
        }
    }
}
