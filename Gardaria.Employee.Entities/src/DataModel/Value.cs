/*
 * Holds an optional double default, null when none is set.
 */
using System;
namespace Gardaria.Employee.Entities.DataModel
{
    public class Value
    {
        public Double? DefaultValue { get; set; }
    }
}
