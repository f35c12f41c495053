/*
 * Records one chosen answer to a facility question. Equality ignores Id, so a stored answer
 * matches an unsaved one with the same choice.
 */
using System;
using SQLiteNetExtensions.Attributes;

namespace Gardaria.Employee.Notify.Entities.DataModel.FlightReport {
    public class FacilityAnswer : IEquatable<FacilityAnswer> {
        public long Id { get; set; }
        public long AnswerId { get; set; }
        public long QuestionId { get; set; }

        /// <summary>
        /// Only AnswerId and QuestionId count, so the same choice under a different Id is equal.
        /// </summary>
        public bool Equals (FacilityAnswer other) {
            return this.AnswerId == other.AnswerId
                   && this.QuestionId == other.QuestionId;
        }

        /// <summary>
        /// Unlike Equals, Clone keeps Id so the copy maps to the same stored row.
        /// </summary>
        public FacilityAnswer Clone () {
            return new FacilityAnswer {
                Id = this.Id,
                AnswerId = this.AnswerId,
                QuestionId = this.QuestionId,
            };
        }
    }
}
