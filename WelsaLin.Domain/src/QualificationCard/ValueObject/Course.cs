using System;

namespace WelsaLin.Domain.QualificationCard.ValueObject
{
    /// <summary>
    /// One course or check on the crew member's qualification card, with when it was last done and
    /// when it expires.
    /// </summary>
    public class Course
    {
        public string CourseCheck { get; set; }

        public DateTime? LastDone { get; set; }

        public DateTime? ExpiryDate { get; set; }
    }
}
