/*
 * Rotation identified by a 64-bit number and a date.
 */
using System;

namespace Gardaria.Employee.Notify.Entities.DataModel
{
    public class RotationDetail
    {
        public Int64 RotationNumber { get; set; }
        public DateTime RotationDate { get; set; }
    }
}
