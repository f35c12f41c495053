/*
 * A described category with the start and end of its active period.
 */
using System;

namespace WelsaLin.Domain.Calendar.ValueObject.Activities.Flight
{
    public class Category
    {
        public int CategoryId { get; set; }

        public DateTime ActiveBegin { get; set; }

        public DateTime ActiveEnd { get; set; }

        public string Description { get; set; }
    }
}
