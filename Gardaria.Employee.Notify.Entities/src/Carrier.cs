/*
 * Carrier record holding a 16-bit id, two codes and a display name, with no behavior of its own.
 */
using System;

namespace Gardaria.Employee.Notify.Entities
{
    public class Carrier
    {             
        public Int16 CarrierId { get; set; }
        public string Code { get; set; }               
        public string AlternateCode { get; set; }
        public string CarrierName { get; set; }
    }
}
