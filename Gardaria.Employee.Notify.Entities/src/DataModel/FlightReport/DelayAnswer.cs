/*
 * Represents one declared delay reason: category, delay code, optional sub-code and optional
 * duration. FlightReportDelay compares lists of these answers with Equals to detect edits, and
 * copies them with Clone.
 */
using System;
using SQLiteNetExtensions.Attributes;

namespace Gardaria.Employee.Notify.Entities.DataModel.FlightReport {
    public class DelayAnswer : IEquatable<DelayAnswer> {

        public TimeSpan? DelayTime { get; set; }

        public short CategoryId { get; set; }

        public short DelayId { get; set; }

        public short? SubDelayId { get; set; }

        /// <summary>
        /// The first test requires SubDelayId to be null on both sides or set on both sides, so an
        /// answer with sub-code 3 never equals one without a sub-code. Values are compared only
        /// once both are set.
        /// </summary>
        public bool Equals (DelayAnswer other) {
            var resultEquals = this.SubDelayId == null == (other.SubDelayId == null)
                   && this.DelayTime == other.DelayTime
                   && this.CategoryId == other.CategoryId
                   && this.DelayId == other.DelayId;

            if ( resultEquals && this.SubDelayId != null && other.SubDelayId != null ) {
                resultEquals = this.SubDelayId == other.SubDelayId;
            }

            return resultEquals;
        }

        /// <summary>
        /// Every field is a value type or a nullable value type, so the copy shares no state with
        /// the source.
        /// </summary>
        public DelayAnswer Clone () {
            return new DelayAnswer { CategoryId = this.CategoryId, DelayId = this.DelayId, DelayTime = this.DelayTime, SubDelayId = this.SubDelayId };
        }
    }
}
