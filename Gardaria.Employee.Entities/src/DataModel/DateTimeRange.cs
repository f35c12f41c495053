/*
 * The parameterless constructor makes the range span one year either side of the current UTC time.
 */
using System;

namespace Gardaria.Employee.Entities.DataModel
{
    public class DateTimeRange
    {
        public DateTimeRange()
        {
            // Each bound reads the clock separately, and AddYears from 29 February lands on 28
            // February.
            MinDate = DateTime.UtcNow.AddYears(-1);
            MaxDate = DateTime.UtcNow.AddYears(1);
        }
        public DateTime MinDate { get; set; }
        public DateTime MaxDate { get; set; }
    }
}
