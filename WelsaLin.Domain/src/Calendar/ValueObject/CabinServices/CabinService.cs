/*
 * Cabin service entry with a type and a description text.
 */
using System;

namespace WelsaLin.Domain.Calendar.ValueObject.CabinServices
{
    public class CabinService
    {
        public string Type { get; set; }

        public string Description { get; set; }
    }
}
