/*
 * Attribute that carries one translation key string, set by the constructor; enum members in
 * DatesFilter and ExpensesSortType use it for their labels.
 */
using System;
using System.Linq;

namespace Gardaria.Employee.Staff.Entities.Attributes
{
    [AttributeUsage(AttributeTargets.All)]
    public class TraslationKeyAttribute : Attribute
    {
        // Virtual - This allows it to be overridden 
        public virtual string TraslationKey { get; set; }

        public TraslationKeyAttribute(string traslationKey)
        {
            this.TraslationKey = traslationKey;
        }
    }
}
